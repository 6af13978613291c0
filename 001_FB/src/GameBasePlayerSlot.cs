/*
 * Shows a character's name, position, level and head icon in a slot, taken from stored
 * CharacterData or a looked-up skin name, or cleared to empty.
 */
using UnityEngine.UI;
using UnityEngine;

public class GameBasePlayerSlot : MonoBehaviour
{
    public Text characterName;

    public Text level;

    public Image headIcon;

    public Text position;

    private CharacterData data;

    public void SetData(CharacterData data_, string nickName)
    {
        // Stores the data for UpdateUI; with null data the slot keeps whatever it showed before.
        this.data = data_;
        this.UpdateUI();
    }

    private void UpdateUI()
    {
        if (this.data == null)
        {
            return;
        }

        this.headIcon.gameObject.SetActive(true);
        this.characterName.text = this.data.characterName;
        this.position.text = this.data.position;
        this.level.text = this.data.level.ToString();
    }

    public void SetSkinData(CharacterData data_, int id)
    {
        this.headIcon.gameObject.SetActive(true);
        // Skin IDs are offset by 1000, so id 5 reads skin 1005's name.
        this.characterName.text = CharacterDataManager.instance.GetSkinDataByID(1000 + id).skinName;
        this.position.text = data_.position;
        this.level.text = data_.level.ToString();
    }

    public void SetEmpty()
    {
        this.headIcon.gameObject.SetActive(false);
        this.position.text = string.Empty;
        this.level.text = string.Empty;
    }
}
