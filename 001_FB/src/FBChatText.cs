/*
 * Text component that replaces emoji codes such as #12 with blank quads and lays emoji image cells
 * over them. Assigning text turns each known code into a quad tag and records its character index.
 * OnPopulateMesh blanks those characters' UVs and finds each quad's center. The next Update places
 * one EmojiChatUI there through the asynchronous AddEmoji, and a generation counter drops cells
 * that finish loading after the text has changed.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using LuaInterface;

public class FBChatText : FBText {
  
    /// <summary>
    /// Captures the number after # in the range 0 to 199. The alternatives are tried in order, so
    /// #123 gives 123, #250 gives 25 and leaves 0 as plain text, and #05 gives 0.
    /// </summary>
    public static Regex regex = new Regex(@"#(1[0-9][0-9]|[1-9][0-9]|[0-9])");
  
    public class EmojiTextInfo
    {
        /// <summary>
        /// Character index of the quad tag in text_replace_emoji_with_quad, read as index*6 into
        /// the vertex stream.
        /// </summary>
        public int index;
        public Vector2 size;
        public Vector2 position;
        public string emojiID;
    }
    
    //是否已经绘制了Emoji表情
    public bool hasDrawnEmoji;
   
    // 是否完成表情数据的设置
    public bool setEmojiInfoFinish;

    public string text_replace_emoji_with_quad;
  
    public List<EmojiChatUI> drawEmojiList = new List<EmojiChatUI>();
    
    public List<EmojiTextInfo> emojisInfo = new List<EmojiTextInfo>();

    /// <summary>
    /// Incremented on each text assignment; SetEmoji captures it so a late load can tell the text
    /// has changed since.
    /// </summary>
    private int emojiGeneration;

    private static LuaFunction m_Hook_ClearEmoji = null;
    private static LuaFunction m_Fix_ClearEmoji = null;
    private static LuaFunction m_Hook_OnPopulateMesh = null;
    private static LuaFunction m_Fix_OnPopulateMesh = null;
    private static LuaFunction m_Hook_Update = null;
    private static LuaFunction m_Fix_Update = null;
    private static LuaFunction m_Hook_DrawEmojiToScreen = null;
    private static LuaFunction m_Fix_DrawEmojiToScreen = null;
    private static LuaFunction m_Hook_SetEmoji = null;
    private static LuaFunction m_Fix_SetEmoji = null;

    private void ClearEmoji()
    {
        if (m_Hook_ClearEmoji != null)
        {
            m_Hook_ClearEmoji.Call(new object[] { this });
            return;
        }
        if (m_Fix_ClearEmoji != null)
        {
            m_Fix_ClearEmoji.Call(new object[] { this });
        }
        for (int i = 0; i < drawEmojiList.Count; i++)
        {
            Destroy(drawEmojiList[i].selfObj);
            ChatUIMgr.emojiList.Remove(drawEmojiList[i]);
        }
        drawEmojiList.Clear();
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        if (m_Hook_OnPopulateMesh != null)
        {
            m_Hook_OnPopulateMesh.Call(new object[] { this, toFill });
            return;
        }
        if (m_Fix_OnPopulateMesh != null)
        {
            m_Fix_OnPopulateMesh.Call(new object[] { this, toFill });
        }
        base.OnPopulateMesh(toFill);

        List<UIVertex> vertices = new List<UIVertex>();
        toFill.GetUIVertexStream(vertices);

        for (int i = 0; i < emojisInfo.Count; i++)
        {
            EmojiTextInfo emojiInfo = emojisInfo[i];
            // Each character is taken as six stream vertices forming two triangles, so character 7
            // covers vertices 42 to 47. The break skips characters that produced no vertices.
            for (int j = emojiInfo.index * 6; j < emojiInfo.index * 6 + 6; j++)
            {
                if (vertices.Count <= j) break;
                UIVertex ver = vertices[j];
                ver.uv0 = Vector2.zero;//必须设置纹理为白色
                vertices[j] = ver;
            }

            // The first and fourth stream vertices are opposite corners of the character quad, so
            // their average is its center; 10 is then subtracted from y.
            if (vertices.Count <= emojiInfo.index * 6 + 3) continue;
            UIVertex v1 = vertices[emojiInfo.index * 6];
            UIVertex v2 = vertices[emojiInfo.index * 6 + 3];
            float x = (v1.position.x + v2.position.x) / 2;
            float y = (v1.position.y + v2.position.y) / 2 - 10f;
            emojiInfo.position = new Vector2(x, y);
        }

        // The edited stream replaces the mesh the base class built, and the flag then lets Update
        // place the cells.
        toFill.Clear();
        toFill.AddUIVertexTriangleStream(vertices);
        setEmojiInfoFinish = true;
    }

    public override string text
    {
        get
        {
            return base.m_Text;
        }
        set
        {
            // Both flags are reset so Update waits for the next mesh rebuild before placing cells
            // for the new text.
            hasDrawnEmoji = false;
            setEmojiInfoFinish = false;
           
            this.text_replace_emoji_with_quad = value;
            // Cells from the previous text are destroyed, and the generation bump makes any still
            // loading discard themselves when they arrive.
            ClearEmoji();
            emojiGeneration++;
            emojisInfo.Clear();
            MatchCollection collection = regex.Matches(this.text_replace_emoji_with_quad);
            int index = 0;
            for (int i = 0; i < collection.Count; i++)
            {
                Match m = collection[i];
                if (m == null || !m.Success || m.Groups == null || m.Groups.Count < 2)
                {
                    continue;
                }
                int length = m.Value.Length;
                string content = m.Groups[1].Value;
                if (!EmojiMgr.HasEmoji(content))
                {
                    continue;
                }
                // Every emoji reserves a fixed 30 by 30 box, whatever its own frame size.
                Vector2 size = new Vector2(30f, 30f);
                // index is the total length change from earlier replacements. For #5 the tag <quad
                // size=32/> is 15 characters against 2, so later matches shift by 13.
                int textIndex = m.Index + index;
                this.text_replace_emoji_with_quad = this.text_replace_emoji_with_quad.Remove(textIndex, length);
                float size1 = size.x;
                if (size1 < size.y)
                    size1 = size.y;
                string replaceStr = string.Format("<quad size={0}/>", (size1 + 2f).ToString());
                this.text_replace_emoji_with_quad = this.text_replace_emoji_with_quad.Insert(textIndex, replaceStr);
                index += replaceStr.Length - length;
                EmojiTextInfo info = new EmojiTextInfo();
                info.index = textIndex;
                info.size = size;
                info.emojiID = content;
                emojisInfo.Add(info);
            }
            // m_Text is assigned directly, so the preferred sizes below are measured on the quad
            // markup.
            this.m_Text = this.text_replace_emoji_with_quad;

            realHeight = this.preferredHeight;
            realWidth = this.preferredWidth;

            RectTransform rt = this.gameObject.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, realHeight);

            // Marks the component dirty, which leads to OnPopulateMesh.
            SetAllDirty();
        }
    }


    void Update()
    {
        if (m_Hook_Update != null)
        {
            m_Hook_Update.Call(new object[] { this });
            return;
        }
        if (m_Fix_Update != null)
        {
            m_Fix_Update.Call(new object[] { this });
        }
        // Runs once per text assignment, after OnPopulateMesh has filled in the positions.
        if (!hasDrawnEmoji && setEmojiInfoFinish)
        {
            DrawEmojiToScreen();
            hasDrawnEmoji = true;
        }
    }



    private void DrawEmojiToScreen()
    {
        if (m_Hook_DrawEmojiToScreen != null)
        {
            m_Hook_DrawEmojiToScreen.Call(new object[] { this });
            return;
        }
        if (m_Fix_DrawEmojiToScreen != null)
        {
            m_Fix_DrawEmojiToScreen.Call(new object[] { this });
        }
        for (int i = 0; i < emojisInfo.Count; i++)
        {
            SetEmoji(emojisInfo[i].position, emojisInfo[i].emojiID);
        }
    }

    private void SetEmoji(Vector3 pos, string emojiID)
    {
        if (m_Hook_SetEmoji != null)
        {
            m_Hook_SetEmoji.Call(new object[] { this, pos, emojiID });
            return;
        }
        if (m_Fix_SetEmoji != null)
        {
            m_Fix_SetEmoji.Call(new object[] { this, pos, emojiID });
        }
        // Captured so the callback can compare it with the value that is current when the load
        // completes.
        int generation = emojiGeneration;
        EmojiChatUI.AddEmoji(emojiID, this.gameObject, delegate (EmojiChatUI cell)
        {
            EmojiChatUI newCell = cell;
            if (generation != emojiGeneration)
            {
                Destroy(newCell.selfObj);
                ChatUIMgr.emojiList.Remove(newCell);
                return;
            }

            // Positions are in this text's local space, so the cell is parented here before it is
            // placed.
            newCell.selfObj.transform.SetParent(transform);

            var rectT = newCell.selfObj.GetComponent<RectTransform>();
            rectT.anchoredPosition3D = Vector3.zero;
            rectT.anchoredPosition3D = pos;
            rectT.localScale = Vector3.one;
            
            drawEmojiList.Add(newCell);
        });
    }

}
