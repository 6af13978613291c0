/*
 * Shows one added attribute as its name with a trailing colon and its value with a leading plus;
 * SetData stores the AddAttrData and refreshes both labels.
 */
using UnityEngine;
using UnityEngine.UI;
public class AddAttrSlot : MonoBehaviour {
    public Text addAttrName;
    public Text addAttrValue;
    private AddAttrData data;
    public void SetData(AddAttrData data_) {
        data = data_;
        UpdateUI();
    }
    private void UpdateUI() {
        addAttrName.text = data.attrName + ":";
        addAttrValue.text = "+" + data.attrValue;
    }
}
public class AddAttrData {
    public string attrName;
    public float attrValue;
}
