/*
 * Draws one comparison bar: it sets the caption and both numbers, sizes the red image by red's
 * share of the total, and moves both number labels along the bar to follow that split.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameResultBarVSShow : MonoBehaviour {

    public Text txt_bar_des;
    public Text txt_bar_blue_num;
    public Text txt_bar_red_num;
    public Image img_bar_red;
    public Image img_bar_blue;

    private int red_num;
    private int blue_num;
    private string str_des;

    /// <summary>
    /// The red bar's width runs from start at a red share of 0 to end at a red share of 1.
    /// </summary>
    public float start = 35;
    public float end = 444.78f;

    public void SetData(string des,int red_num,int blue_num)
    {
        this.str_des = des;
        this.red_num = red_num;
        this.blue_num = blue_num;
        UpdateUI();
    }

    private void UpdateUI()
    {
        this.txt_bar_des.text = this.str_des;
        this.txt_bar_blue_num.text = this.blue_num.ToString();
        this.txt_bar_red_num.text = this.red_num.ToString();

        // Two zero values would divide by zero, so the split falls back to half.
        int all = red_num + blue_num;
        float persent = 0;
        if (all != 0)
        {
            persent = (float)(red_num) / (float)all;
        }
        else
        {
            persent = 0.5f;
        }
        float addEnd = end - start;
        this.img_bar_red.rectTransform.sizeDelta = new Vector2((addEnd * persent) + start, this.img_bar_red.rectTransform.sizeDelta.y);

        float redAdd = addEnd * persent;
        float blueAdd = addEnd * (1 - persent);

        float redNum = 0;
        float blueNum = 0;

        // For example, red 3 and blue 1 give a share of 0.75 over a span of 409.78: red width
        // 342.34, red label at x 51.22, blue label at x -153.67.
        if (persent > 0.5)
        {
            redNum = -Mathf.Abs((addEnd / 2) - redAdd) + (redAdd / 2);

            blueNum = -Mathf.Abs((addEnd / 2) - blueAdd) - (blueAdd / 2);
        }
        else
        {
            redNum = Mathf.Abs((addEnd / 2) - redAdd) + (redAdd / 2);

            blueNum = Mathf.Abs((addEnd / 2) - blueAdd) - (blueAdd / 2);
        }
        
        txt_bar_blue_num.transform.localPosition = new Vector3(blueNum, 0, 0);
        txt_bar_red_num.transform.localPosition = new Vector3(redNum, 0, 0);
    }
}
