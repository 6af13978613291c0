namespace UnityEngine.UI
{

    [ExecuteInEditMode]
    [AddComponentMenu("UI/Extensions/Primitives/Diamond Graph")]
    public class DiamondGraph : Graphic
    {
        /// <summary>
        /// The amount of time it takes to transition between values in seconds.
        /// </summary>
        public float duration = 0.2f;

        /// <summary>
        /// The data for the points of the diamond.
        /// </summary>
        public System.Collections.Generic.List<float> values = new System.Collections.Generic.List<float>();

        private System.Collections.Generic.Dictionary<int, Coroutine> transitions = new System.Collections.Generic.Dictionary<int, Coroutine>();

        /// <summary>
        /// Build the vertices for the specified value
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // Each value scales the half height: 1 reaches the rect's top edge, and 0.5 reaches
            // halfway.
            var radius = this.rectTransform.rect.height / 2;
            Color32 color32 = color;
            // Spokes are evenly spaced and start straight up. For example, 4 values give spokes
            // 90° apart.
            var angleAdd = 360f / values.Count;

            vh.Clear();

            if (values.Count == 0)
                return;

            var angle = 0.0f;

            // Vertex 0 is the centre. Value vertices follow as indices 1 to Count.
            vh.AddVert(Vector3.zero, color32, new Vector2(0f, 0f));

            foreach (var value in values)
            {
                var pos = Quaternion.Euler(0, 0, angle) * Vector3.up * radius * value;

                vh.AddVert(pos, color32, new Vector2(1f, 0f));

                angle += angleAdd;
            }

            // This fans triangles between neighbouring spokes, and the last triangle closes back
            // to the first. For 4 values: (0,1,2), (0,2,3), (0,3,4), (0,4,1).
            for (var i = 2; i <= this.values.Count; i++)
            {
                vh.AddTriangle(0, i - 1, i);
            }
            vh.AddTriangle(0, this.values.Count, 1);
        }

        /// <summary>
        /// Set the value at the specified index with a smooth transition.
        /// </summary>
        public void SetValue(int index, float value)
        {
            Coroutine running;
            if (transitions.TryGetValue(index, out running) && running != null)
                StopCoroutine(running);
            transitions[index] = StartCoroutine(_SetValue(index, value));
        }

        System.Collections.IEnumerator _SetValue(int index, float value)
        {
            // The loop ends once MoveTowards lands exactly on the target, or if the list shrinks
            // below index.
            while (values.Count > index && values[index] != value)
            {
                // Moves 1/duration units per second. With 0.2 s that is 5 units/s, so a change of
                // 0.5 takes 0.1 s.
                var velocity = 1 / duration;

                values[index] = Mathf.MoveTowards(values[index], value, velocity * Time.deltaTime);

                SetVerticesDirty();

                yield return null;
            }
        }
    }
}
