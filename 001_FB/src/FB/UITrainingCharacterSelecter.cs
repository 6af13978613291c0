/*
 * Builds the training character list from a template item and mirrors the chosen character in a
 * separate model, position and name display. GenerateCharacterViewList must run before
 * OnCharacterChanged, because OnCharacterChanged searches the list that GenerateCharacterViewList
 * fills. The list view is opened and closed by the Show, Close and Clicked handlers. Choosing a
 * character closes the list and shows the play controls again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FB
{
    public class UITrainingCharacterSelecter : MonoBehaviour
    {
        public GameObject characterView;

        [SerializeField]
        GameObject characterViewItem;

		[SerializeField]
		Transform root;

		[SerializeField]
        Image selectedModel;

		[SerializeField]
        Image selectedPosition;

		[SerializeField]
		Text selectedName;

		public UITrainingSkillView skillView;

        private List<UITrainingCharacterItem> uiCharacterItems = new List<UITrainingCharacterItem>();

        /// <summary>
        /// The selected widgets stay hidden until the first OnCharacterChanged fills them.
        /// </summary>
        void Awake() {
			selectedModel.gameObject.SetActive(false);
			selectedPosition.gameObject.SetActive(false);
            selectedName.gameObject.SetActive(false);
            characterView.SetActive(false);
		}

        public CharacterData GenerateCharacterViewList(List<CharacterData> characterDatas, int targetCharacterIndex)
		{
			foreach (var data in characterDatas) {
				var item = UnityEngine.Object.Instantiate(characterViewItem);
				item.transform.SetParent(root);
                item.transform.Reset();
				var characterItem = item.GetComponent<UITrainingCharacterItem>();
				characterItem.Initialize(data);
				uiCharacterItems.Add(characterItem);
			}
			// The template is hidden only after cloning, so the copies start out active.
			characterViewItem.SetActive (false);

            // The match is on characterID. With no match the first entry is chosen, so a target of
            // 12 with IDs 3 and 5 selects 3.
            var targetIndex = characterDatas.FindIndex(x => x.characterID == targetCharacterIndex);

            if (targetIndex < 0)
            {
                targetIndex = 0;
            }
			OnCharacterChanged(characterDatas[targetIndex]);
            return characterDatas[targetIndex];

		}

		public void OnCharacterChanged (CharacterData characterData) {
			// Items are matched through their table row's character id, not through the data they
			// were initialized with.
			var item = uiCharacterItems.Find (x => x.table.characterid == characterData.characterID);
            foreach (var s in uiCharacterItems)
            {
                s.selectImg.SetActive(false);
            }
			// Only the chosen item keeps its highlight, because every item's highlight is turned
			// off first.
			item.selectImg.SetActive(true);

            selectedModel.sprite = item.model.sprite;
			selectedModel.gameObject.SetActive(true);

			selectedPosition.overrideSprite = item.position.overrideSprite;
			selectedPosition.gameObject.SetActive(true);

			selectedName.text = item.characterName.text;
			selectedName.gameObject.SetActive(true);

			characterView.SetActive(false);
            Singleton<GameManager>.Instance.ui.plays.root.SetActive(true);
            UIFeverButton.Instance.UpdateIcon();
        }

		public void OnCharacterSelecterClicked(bool value)
		{
			characterView.SetActive(value);
		}

		public void OnShowCharacterSelect()
		{
			
			if (characterView != null)
			{
				characterView.SetActive(true);
			}

            skillView.SetActive(false);
		}

		public void OnCloseCharacterSelect()
		{
			if (characterView != null)
			{
				characterView.SetActive(false);
			}
		}

	}
}
