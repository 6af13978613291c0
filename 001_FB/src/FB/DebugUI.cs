/*
 * Draws a debug overlay of labelled values, spheres, lines, ellipses and circular sectors, reached
 * from anywhere through static methods that forward to the one instance kept in Instance. Each
 * static entry point returns silently when no instance exists, and most text calls also do nothing
 * while the overlay is inactive. Keyed shapes live in three dictionaries, so a repeated call with
 * the same key moves and reshapes the existing object instead of creating another, and the Remove
 * methods destroy it and forget the key. The debug button toggles the overlay, the fever gauge
 * text and server position syncing together.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace FB
{
	public class DebugUI : MonoBehaviour
	{
		/// <summary>
		/// Instance is set here, and Unity runs Awake only once the object is first active, so if
		/// the overlay starts inactive every static call before then returns without drawing. The
		/// exit try counter restarts at zero each time Awake runs.
		/// </summary>
		void Awake()
		{
			Instance = this;
			debug_tryCountForGameExit = 0;
		}

		/// <summary>
		/// Searches this overlay's children, inactive ones included, for the label block bound to
		/// the given transform, keeping the last match if several exist. When none exists a new
		/// block is made from the prefab and parented under the overlay, so the next search finds
		/// it. Because of this, RemoveText and ClearText create an empty block for a transform that
		/// had none.
		/// </summary>
		ComponentDebugText GetComponentDebugText(Transform component)
		{
			ComponentDebugText debugText = null;
			{
				var texts = GetComponentsInChildren<ComponentDebugText>(true);
				for (int i = 0; i < texts.Length; ++i)
				{
					if (texts[i].component == component)
						debugText = texts[i];
				}
			}

			// first time to add.
			if (debugText == null)
			{
                GameObject go = GameObject.Instantiate(componentDebugTextPrefab) as GameObject;
                go.transform.SetParent(transform);
                debugText = go.GetComponent<ComponentDebugText>();
                debugText.component = component;
			}

			return debugText;
		}

        /// <summary>
        /// Keyed sphere: the first call with a key instantiates and stores it, and later calls with
        /// that key reuse the same object.
        /// </summary>
        void _Sphere(string key, Vector3 pos, float radius, Color color)
        {
            GameObject obj = null;
            if (spheres.ContainsKey(key))
            {
                obj = spheres[key];
            }
            else
            {
                obj = GameObject.Instantiate(spherePrefab) as GameObject;
                obj.name = "sphere_" + key;
                obj.transform.SetParent(transform);

                spheres.Add(key, obj);
            }

            obj.transform.position = pos;
            // Scale is radius divided by SPHERE_RADIUS, with z stretched by half again. For
            // example, radius 1 gives scale (2, 2, 3), and the default radius 0.5 gives (1, 1,
            // 1.5).
            Vector3 scale = Vector3.one * radius / SPHERE_RADIUS;
            scale.z = scale.x * 1.5f;
            obj.transform.localScale = scale;
            // Renderer.material hands this object its own material instance, so tinting one sphere
            // leaves the others unchanged.
            obj.GetComponent<Renderer>().material.SetColor("_TintColor", color);
        }

        /// <summary>
        /// Each call adds a new sphere that is not stored under any key and destroys itself after
        /// one second. It also writes characterList's count onto the character's label.
        /// </summary>
        void m_Sphere(Character character, Vector3 pos, float radius, Color color)
        {
            Text(character.transform, "characterList", characterList.Count);
            GameObject obj = null;
            obj = GameObject.Instantiate(spherePrefab) as GameObject;
            obj.transform.SetParent(transform);
            obj.transform.position = pos;
            Vector3 scale = Vector3.one * radius / SPHERE_RADIUS;
            scale.z = scale.x * 1.5f;
            obj.transform.localScale = scale;
            obj.GetComponent<Renderer>().material.SetColor("_TintColor", color);
            GameObject.Destroy(obj, 1);
        }

        /// <summary>
        /// The key and debug arguments are not read. Each call makes a fresh, unkeyed sphere,
        /// scaled like the keyed version and destroyed one second later, so RemoveSphere cannot
        /// reach it.
        /// </summary>
        void _Sphere(string key, Vector3 pos, float radius, Color color, bool debug)
        {
            GameObject obj = null;
            obj = GameObject.Instantiate(spherePrefab) as GameObject;
            obj.transform.SetParent(transform);
            obj.transform.position = pos;
            Vector3 scale = Vector3.one * radius / SPHERE_RADIUS;
            scale.z = scale.x * 1.5f;
            obj.transform.localScale = scale;
            obj.GetComponent<Renderer>().material.SetColor("_TintColor", color);
            GameObject.Destroy(obj,1);
        }

        /// <summary>
        /// Missing keys are ignored. The entry leaves the dictionary before its object is
        /// destroyed, so a later call with the same key builds a new sphere.
        /// </summary>
        void _RemoveSphere(string key)
        {
            if (spheres.ContainsKey(key))
            {
                GameObject obj = spheres[key];
                spheres.Remove(key);
                GameObject.Destroy(obj);
            }
        }

        /// <summary>
        /// Keyed sector, reused like the spheres. The renderer's begin offset is 90 - degree: a
        /// 60-degree sector gets 30, and a 90-degree sector gets 0.
        /// </summary>
        void _CircularSector(string key, Vector3 position, float radius, float degree)
        {
            GameObject obj = null;
            if (circularSectors.ContainsKey(key))
            {
                obj = circularSectors[key];
            }
            else
            {
                obj = GameObject.Instantiate(circularSectorPrefab) as GameObject;
                obj.name = "circularSector_" + key;
                obj.transform.SetParent(transform);

                circularSectors.Add(key, obj);
            }

            CircularSectorMeshRenderer mesh = obj.GetComponent<CircularSectorMeshRenderer>();
            mesh.radius = radius;
            mesh.degree = degree;
            mesh.beginOffsetDegree = 90 - degree;

            // The sector is placed 0.1 above the given height, so a position at y = 0 is drawn at
            // y = 0.1. Vector3 is a struct, so the caller's value is not changed.
            position.y += 0.1f;
            obj.transform.position = position;
        }

        void _CircularSector(string key, Vector3 position, float radius, float degree, float beginOffsetDegree)
        {
            GameObject obj = null;
            if (circularSectors.ContainsKey(key))
            {
                obj = circularSectors[key];
            }
            else
            {
                obj = GameObject.Instantiate(circularSectorPrefab) as GameObject;
                obj.name = "circularSector_" + key;
                obj.transform.SetParent(transform);

                circularSectors.Add(key, obj);
            }

            CircularSectorMeshRenderer mesh = obj.GetComponent<CircularSectorMeshRenderer>();
            mesh.radius = radius;
            mesh.degree = degree;
            // Here the offset is 90 - beginOffsetDegree - degree / 2. For example,
            // beginOffsetDegree 30 and degree 60 give 90 - 30 - 30 = 30. WideopenRangeDispaly
            // passes the yaw toward the rim as beginOffsetDegree.
            mesh.beginOffsetDegree = 90 - beginOffsetDegree - degree/2;

            position.y += 0.1f;
            obj.transform.position = position;
        }

        /// <summary>
        /// Rotated sector: radius, degree and offset are written only when the key is first seen.
        /// Later calls with the same key move and rotate the existing sector without reshaping it.
        /// The new object is named from this overlay's name, not from the key.
        /// </summary>
        void s_CircularSector(string key, Vector3 position, Quaternion rotation, float radius, float degree, float beginOffsetDegree)
        {
            GameObject obj = null;
            if (circularSectors.ContainsKey(key))
            {
                obj = circularSectors[key];
            }
            else
            {
                obj = GameObject.Instantiate(circularSectorPrefab) as GameObject;
                obj.name = "circularSector" + this.name;
                CircularSectorMeshRenderer mesh = obj.GetComponent<CircularSectorMeshRenderer>();
                mesh.radius = radius;
                mesh.degree = degree;
                mesh.beginOffsetDegree = 90 - beginOffsetDegree - degree / 2;
                obj.transform.SetParent(transform);

                circularSectors.Add(key, obj);
            }

            position.y += 0.1f;
            obj.transform.position = position;
            obj.transform.rotation = rotation;
                
        }

        /// <summary>
        /// Missing keys are ignored. Otherwise the sector's game object is destroyed and its key is
        /// freed for reuse.
        /// </summary>
        void _RemoveCircularSector(string key)
        {
            if (circularSectors.ContainsKey(key))
            {
                GameObject obj = circularSectors[key];
                circularSectors.Remove(key);
                GameObject.Destroy(obj);
            }
        }

        /// <summary>
        /// Keyed two-point line. The first call creates it from the prefab, and later calls only
        /// move its two ends.
        /// </summary>
        void _Line(string key, Vector3 start, Vector3 end)
        {
            LineRenderer line = null;
            if (lines.ContainsKey(key))
            {
                line = lines[key];
            }
            else
            {
                GameObject obj = GameObject.Instantiate(linePrefab) as GameObject;
                obj.name = "line_" + key;
                obj.transform.SetParent(transform);
                obj.transform.Reset();

                line = obj.GetComponent<LineRenderer>();
                lines.Add(key, line);
            }
            line.SetPosition(0, start);
            line.SetPosition(1, end);
        }

        void _Line(string key, Vector3 start, Vector3 end, Color color)
        {
            LineRenderer line = null;
            if (lines.ContainsKey(key))
            {
                line = lines[key];
            }
            else
            {
                GameObject obj = GameObject.Instantiate(linePrefab) as GameObject;
                obj.name = "line_" + key;
                obj.transform.SetParent(transform);
                obj.transform.Reset();

                line = obj.GetComponent<LineRenderer>();
                lines.Add(key, line);
            }
            line.SetPosition(0, start);
            line.SetPosition(1, end);
            // SetColors is given the same colour for start and end, so the whole line is one
            // colour.
            line.SetColors(color, color);
        }

		/// <summary>
		/// Draws an ellipse as a line of segment + 1 points in the line's local space, each at
		/// local height 0.25 around position. The vertex count and the local-space mode are set
		/// only when the key is first created.
		/// </summary>
		void _Line(string key, Vector3 position, int segment, float radiusX, float radiusY, Color color)
		{
			LineRenderer line = null;
			if (lines.ContainsKey(key))
			{
				line = lines[key];
			}
			else
			{
				GameObject obj = GameObject.Instantiate(linePrefab) as GameObject;
				obj.name = "line_" + key;
				obj.transform.SetParent(transform);
                obj.transform.Reset();

				line = obj.GetComponent<LineRenderer>();
				line.SetVertexCount(segment + 1);
				line.useWorldSpace = false;
				lines.Add(key, line);
			}
			line.transform.position = position;

			float PI = Mathf.PI;
			float x, z;
			
			// Angles start at 20 degrees and step by 360 / segment, so the last point lands at
			// 380, the same spot as the first, and the loop closes. With segment 4 the angles are
			// 20, 110, 200, 290 and 380.
			float rotate = 20f; 
			for (int i = 0; i < segment + 1; ++i)
			{
				// x uses sine and z uses cosine, so angle 0 would point along +z at length
				// radiusY, and angle 90 along +x at length radiusX.
				x = Mathf.Sin((PI / 180) * rotate) * radiusX;
				z = Mathf.Cos((PI / 180) * rotate) * radiusY;
				line.SetPosition(i, new Vector3(x, 0.25f, z));
				rotate += 360f / segment;
			}
			line.SetColors(color, color);
		}

        void _RemoveLine(string key)
        {
            if (lines.ContainsKey(key))
            {
                LineRenderer line = lines[key];
                lines.Remove(key);
                // Destroys the line's whole game object, not only the LineRenderer component.
                GameObject.Destroy(line.gameObject);
            }
        }

        static DebugUI Instance = null;

		/// <summary>
		/// Returns false when no overlay exists. Otherwise it returns whether the overlay is active
		/// in the hierarchy, which is also false when a parent is inactive.
		/// </summary>
		public static bool isOn
		{
			get
			{
				if (Instance == null)
					return false;

				return Instance.gameObject.activeInHierarchy;
			}
		}

        /// <summary>
        /// ignoreActiveInHierarchy lets a value be recorded while the overlay is hidden, so it can
        /// be seen when the overlay is turned on.
        /// </summary>
        /// <summary>A line kept on the debug screen under the key "Watch".</summary>
        public static void Watch(string message)
        {
            Text("Watch", message);
        }

        public static void Text(string key, object val, bool ignoreActiveInHierarchy = false)
        {
            if (Instance)
            {
                if (Instance.gameObject.activeInHierarchy || ignoreActiveInHierarchy)
                    Instance.screen.Add(key, val);
            }
        }
        /// <summary>
        /// Per-transform label: finds or creates the block for component and sets key to value.
        /// This happens only while the overlay is active, so nothing is recorded while it is
        /// hidden.
        /// </summary>
        public static void Text(Transform component, string key, object value )
		{    
			if (Instance)
			{
				if (Instance.gameObject.activeInHierarchy)
					Instance.GetComponentDebugText(component).Value(key, value);
			}
		}

        /// <summary>
        /// Same as the overload above, with string.Empty as the value.
        /// </summary>
        public static void Text(Transform component, string key)
        {
            if (Instance)
            {
                if (Instance.gameObject.activeInHierarchy)
                    Instance.GetComponentDebugText(component).Value(key, string.Empty);
            }
        }

        /// <summary>
        /// Runs whether or not the overlay is active. A key that is not present is ignored.
        /// </summary>
        public static void RemoveText(Transform component, string key)
        {
            if (!Instance)
                return;

            ComponentDebugText debugText = Instance.GetComponentDebugText(component);
            if (debugText.values.ContainsKey(key))
                debugText.values.Remove(key);
        }

        public static void ClearText(Transform component)
        {
            if(!Instance)
                return;

            ComponentDebugText debugText = Instance.GetComponentDebugText(component);
			debugText.values.Clear();
        }

        /// <summary>
        /// Default sphere: radius SPHERE_RADIUS gives scale (1, 1, 1.5) with a white tint.
        /// </summary>
        public static void Sphere(string key, Vector3 pos)
        {
            Sphere(key, pos, SPHERE_RADIUS, Color.white);
        }
        public static void Sphere(string key, Vector3 pos, float radius, Color color)
        {
            if (!Instance)
                return;

            Instance._Sphere(key, pos, radius, color);
        }

        public static void Sphere(string key, Vector3 pos, float radius, Color color, bool debug)
        {
            if (!Instance)
                return;

            Instance._Sphere(key, pos, radius, color,debug);
        }

        /// <summary>
        /// Forwards to m_Sphere; the debug flag is not passed on.
        /// </summary>
        public static void Sphere(Character character, Vector3 pos, float radius, Color color, bool debug )
        {
            if (!Instance)
                return;

            Instance.m_Sphere(character, pos, radius, color);
        }

        public static void RemoveSphere(string key)
        {
            if (!Instance)
                return;

            Instance._RemoveSphere(key);
        }

        public static void CircularSector(string key, Vector3 pos, float radius, float degree)
        {
            if (!Instance)
                return;

            Instance._CircularSector(key, pos, radius, degree);
        }
        public static void CircularSector(string key, Vector3 pos, float radius, float degree, float beginOffsetDegree)
        {
            if (!Instance)
                return;

            Instance._CircularSector(key, pos, radius, degree, beginOffsetDegree);
        }
        public static void CircularSector(string key, Vector3 pos, Quaternion rotation, float radius, float degree, float beginOffsetDegree)
        {
            if (!Instance)
                return;

            Instance.s_CircularSector(key, pos, rotation, radius, degree, beginOffsetDegree);
        }

        public static void RemoveCircularSector(string key)
        {
            if (!Instance)
                return;

            Instance._RemoveCircularSector(key);
        }
        public static void Line(string key, Vector3 start, Vector3 end)
        {
            if (!Instance)
                return;

            Instance._Line(key, start, end);
        }
        public static void Line(string key, Vector3 start, Vector3 end, Color color)
        {
            if (!Instance)
                return;

            Instance._Line(key, start, end, color);
        }
		public static void Line(string key, Vector3 position,  int segment, float radiusX, float radiusY, Color color)
		{
			if (!Instance)
				return;
			
			Instance._Line(key, position, segment, radiusX, radiusY, color);
		}
        public static void RemoveLine(string key)
        {
            if (!Instance)
                return;

            Instance._RemoveLine(key);
        }

        /// <summary>
        /// Flips the overlay's own active state and copies the new state to the fever gauge text
        /// and to CharacterManager's SyncServerPos. The names are printed after SetActive, so they
        /// are recorded when turning on. When turning off, Text sees an inactive overlay and
        /// records nothing.
        /// </summary>
        public void OnDebugButton()
        {
            bool active = !this.gameObject.activeInHierarchy;
            this.gameObject.SetActive(active);
            if (feverGageText != null)
            {
                feverGageText.SetActive(active);
            }
            // Syncサーバに一緒に行くフラグ  
            CharacterManager.Instance.SyncServerPos = active;
            PrintCurrentClientName();
            PrintCurrentServerName();
        }

        void PrintCurrentServerName()
        {
            // Skipped while no current server is set.
            if (PublicGameData.currentServer != null)
                DebugUI.Text("CurrentServerName", PublicGameData.currentServer.name);
        }

        void PrintCurrentClientName()
        {
            DebugUI.Text("CurrentClientName", "FB");
        }

        [Header("Effect Name")]
        public string fxname;
        /// <summary>
        /// Plays the effect named in the fxname field through the user character's effect
        /// component.
        /// </summary>
        public static void effectShow()
        {
            Character.user.effect.Play(Instance.fxname);
        }

		public bool wideopenRangeDisplay;
		/// <summary>
		/// Runs only when an overlay exists, wideopenRangeDisplay is enabled, and the ball is owned
		/// or being shot. In any other ball state the sector is neither redrawn nor removed here.
		/// </summary>
		public static void WideopenRangeDispaly()
		{
			if (!Instance)
				return;
			if (!Instance.wideopenRangeDisplay)
				return;

			if (Ball.Instance.state.behaviour == BallBehaviour.ID.OWNED ||
				Ball.Instance.state.behaviour == BallBehaviour.ID.SHOOT)
			{
				// ボール持ち主とゴール角度
				Character ch = Character.GetByID(Ball.Instance.state.charID);
				if (ch == null)
					return;
				// The yaw of the vector from the holder to the rim, both passed through YZero,
				// becomes the beginOffsetDegree of the five-argument sector. The sector's radius
				// and width come from the holder's wideopen stats.
				Vector3 direct = Stage.Instance.rim.position.YZero() - ch.position.YZero();
				float angle = direct.Yaw();

				// シュートをマークする敵がいないこと
				bool posEnemy = !CharacterManager.Instance.ExistShootMarkmans(ch);

				if ( posEnemy )
				{
					// マークがいないならWideOpen判定を出す
                    Instance._CircularSector("wideopenRange", ch.position.YZero(), ch.stat.global.wideopenDistance, ch.stat.global.wideopenAngle, angle);
				}
				else
				{
					// 消す
					Instance._RemoveCircularSector("wideopenRange");
				}
			}
		}

        public int debug_tryCountForGameExit;

        /// <summary>
        /// Shared key and value list filled by the keyless Text overload and by Watch.
        /// </summary>
        public KeyValueDebugText screen;

        [Header("Prefabs")]
        public GameObject componentDebugTextPrefab;
        public GameObject spherePrefab;
        public GameObject linePrefab;
        public GameObject circularSectorPrefab;
        public GameObject feverGageText;


        //FEVER使用デバッグ用
        public static Text debugFeverGageText
        {
            get
            {
                Text ui = Instance.feverGageText.GetComponent<Text>();
                return ui;
            }
        }

        /// <summary>
        /// Reference radius: a sphere drawn at this radius keeps x and y scale at 1.
        /// </summary>
        const float SPHERE_RADIUS = 0.5f;

        /// <summary>
        /// Key-to-object maps that let repeated calls with one key reuse a single object. Entries
        /// are removed only by the Remove methods, which also destroy the object.
        /// </summary>
        Dictionary<string, GameObject> spheres = new Dictionary<string, GameObject>();
        Dictionary<string, LineRenderer> lines = new Dictionary<string, LineRenderer>();
        Dictionary<string, GameObject> circularSectors = new Dictionary<string, GameObject>();

        public List<Character> characterList;
    }
}
