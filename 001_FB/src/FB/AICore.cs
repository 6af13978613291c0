/*
 * A Unity component holding an AICoreData instance, plus static helpers that write any object to a
 * file as UTF-8 XML and read it back. When the component is enabled, in the editor too because of
 * ExecuteInEditMode, it fills an empty evaluator table with one entry per AIEvaluator value. Save
 * and Load catch every exception and hand it to DumpException. After that, Load returns null.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

namespace FB
{
    [ExecuteInEditMode]
    public class AICore : MonoBehaviour
    {
        public AICoreData aiCoreData;
        #region Unity_Refresh_Function
        /// <summary>
        /// The table is built only when it is null or empty, so entries already tuned in the
        /// inspector survive re-enabling. Entries follow enum order, so entry i belongs to the
        /// evaluator whose value is i, which is what IsCoolTime relies on when it indexes by
        /// (int)evaluatorCategory.
        /// </summary>
        void OnEnable()
        {
            if (aiCoreData.aiEvaluatorDesc == null || aiCoreData.aiEvaluatorDesc.Length == 0)
            {
                aiCoreData.aiEvaluatorDesc = new AICoreData.AIEvaluatorDesc[Enum.GetValues(typeof(AICoreData.AIEvaluator)).Length];
                int i = 0;
                foreach(AICoreData.AIEvaluator value in Enum.GetValues(typeof(AICoreData.AIEvaluator)))
                {
                    aiCoreData.aiEvaluatorDesc[i] = new AICoreData.AIEvaluatorDesc();
                    aiCoreData.aiEvaluatorDesc[i].inspectorName = value.ToString();
                    aiCoreData.aiEvaluatorDesc[i++].name = value;
                }
            }
        }

        public void OnValidate()
        {
            if (aiCoreData.aiEvaluatorDesc == null || aiCoreData.aiEvaluatorDesc == null
                || aiCoreData.aiEvaluatorDesc == null)
                return;
        }
        #endregion

        /// <summary>
        /// Save and Load take their own path argument, which hides this field inside them.
        /// </summary>
        public static string path = "Assets/FBGame/Res/AICoreDatas/";
        #region Load&Save Functions
        public static void Save(string path, Type type, object obj)
        {
            try
            {
                // FileMode.Create truncates an existing file. The using block disposes the writer
                // and the stream it wraps.
                using (var swf = new StreamWriter(new FileStream(path, FileMode.Create, FileAccess.Write), Encoding.UTF8))
                {
                    XmlSerializer xmls = new XmlSerializer(type);
                    xmls.Serialize(swf, obj);
                }
            }
            catch (Exception e)
            {
                DumpException(e);
            }
        }

        public static void DumpException(System.Exception ex)
        {
            WriteExceptionInfo(ex);
            ex = ex.InnerException;
            if (ex != null)
            {
                WriteExceptionInfo(ex.InnerException);
                ex = ex.InnerException;
            }
        }

        public static object Load(Type type, string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    // A missing file gives a new FBLobby2Game whatever type was requested. Null
                    // comes only from a caught exception.
                    return new FBLobby2Game();
                }
                XmlSerializer xmls = new XmlSerializer(type);
                FileStream fs = new FileStream(path, FileMode.Open);
                object obj = xmls.Deserialize(fs);
                fs.Close();
                return obj;
            }
            catch (System.Exception ex)
            {
                DumpException(ex);
                return null;
            }
        }
        #endregion

        public static void WriteExceptionInfo(System.Exception ex)
        {
        }
    }
}
