/*
 * Shows one hot evaluation entry. SetData stores the entry and fills the name and content labels,
 * skipping any label that is not assigned, and a click asks the roster screen to show its
 * evaluation view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HotEvaluationSlot : MonoBehaviour,IPointerClickHandler
{
    public Text userNameLabel;
    public Text userNameOutLabel;
    public Text evaluationContentLabel;

    private EvaluationInfo data;


    /// <summary>
    /// 布局设置
    /// </summary>
    public void SetData(EvaluationInfo data_)
    {
        data = data_;

        UpdateUI();
    }

    void UpdateUI()
    {
        if(userNameLabel != null)
        {
            userNameLabel.text = data.playerName;
        }
        if (userNameOutLabel != null)
        {
            userNameOutLabel.text = data.playerName;
        }
        if(evaluationContentLabel != null)
        {
            evaluationContentLabel.text = data.content;

            // The full text is set on the label first, then StringEllipsis receives that label
            // with a 220 limit and its result replaces the text.
            evaluationContentLabel.text = CommonFunc.StringEllipsis(evaluationContentLabel, 220, "...");
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Does nothing while the roster screen is gone or inactive.
        if(FE_GameMyCharacters.instance != null && FE_GameMyCharacters.instance.gameObject.activeSelf)
        {
            FE_GameMyCharacters.instance.ShowPlayerInfoByType(FE_GameMyCharacters.EnumInfoType.PlayerEvaluation);
        }
    }
}
