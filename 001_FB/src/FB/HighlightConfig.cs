/*
 * ScriptableObject storing float start and end offsets per event kind; the second-camera
 * transition has only a start offset.
 */
using UnityEngine;

namespace FB
{
    public class HighlightConfig : ScriptableObject
    {
        public float startOffset_shot;
        public float endOffset_shot;
        public float startOffset_blocknRebound;
        public float endOffset_blocknRebound;
        public float startOffset_secondCamTrans;
    }
}
