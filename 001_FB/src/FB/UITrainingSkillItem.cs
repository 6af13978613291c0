/*
 * Drives one entry in the skill-training list, either a fever item (InitializeFeverItem) or a
 * regular skill (Initialize). Both paths first hide both sub-objects through HideUI, then show the
 * matching one and store the SkillTrainingTable row that id and table read from. SetSelected swaps
 * the slot background between the plain and "_on" sprites. It uses the fever-style frame when the
 * skill appears in SkillFeverStyleTable, and it locks the button while the item is selected. A
 * click reports the item id to the training manager's Description state. Methods with
 * m_Hook_/m_Fix_ fields can be replaced by a set hook, or the other Lua function runs before the
 * C# body.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using LuaInterface;
using LuaFramework;

namespace FB
{
    public class UITrainingSkillItem : MonoBehaviour
    {
        private SkillTrainingTable.Row _table;
        private const string PATH = "FBGame/Res/UIResources/SkillIcon/Skill_";
        /// <summary>
        /// Reads _table, so it is valid only after one of the Initialize methods has stored a row;
        /// before that, the getter dereferences null.
        /// </summary>
        public int id
        {
            get
            {
                return _table.sIndex;
            }
        }
        public SkillTrainingTable.Row table
        {
            get
            {
                return _table;
            }
        }
        /// <summary>
        /// Chooses which sub-object's Image SetSelected treats as the slot frame.
        /// </summary>
        public bool isFever = false;
        /// <summary>
        /// Looked up in SkillFeverStyleTable on every read; the result is not cached.
        /// </summary>
        public bool isFeverStyle { get { return SkillFeverStyleTable.Find_id(id) != null; } }

        [SerializeField]
        private Image titleImage;
        [SerializeField]
        private Text title;
        [SerializeField]
        private Image isFeverImage;

        [SerializeField]
        public GameObject feverObj;
        [SerializeField]
        public GameObject skillObj;
        public GameObject selected;
        public Image icon;
        public Image feverIcon;
        public Button button;
        public Image iconLearn;

        public void InitializeFeverItem(int id)
        {
            if (m_Hook_InitializeFeverItem != null)
            {
                m_Hook_InitializeFeverItem.Call(this, id);
                return;
            }

            if (m_Fix_InitializeFeverItem != null)
            {
                m_Fix_InitializeFeverItem.Call(this, id);
            }

            isFever = true;
            // Clears both sub-objects first so that only the fever one ends up visible.
            HideUI();

            if (feverObj != null && feverObj.activeSelf == false)
            {
                feverObj.SetActive(true);
            }

			// The row found for the id argument supplies the title key and, through the id
			// property, the id reported on click.
			_table = SkillTrainingTable.Find_sIndex(id);
            title.text = Localization.Localize(_table.sName);

            int characterid = Character.user.table.characterid; 
            if (characterid == 28 && id == 215)
                id = 1215;
            else if (characterid == 29 && id == 106)
                id = 1106;
            else if (characterid == 0 && id == 214)
                id = 1214;

            // The icon comes from the user's current fever skill id, not from the id argument.
            feverIcon.sprite = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager")
                .LoadAsset<Sprite>(string.Format("assets/fblobby/res/unpackedimages/skillIcon/skill_{0}.png", (int)Character.user.skill.fever.id));

            // Clicking this item calls OnButtonClicked.
            button.onClick.AddListener(OnButtonClicked);
        }

        public void Initialize(SkillData _data, SkillTrainingTable.Row _table, bool isLearned)
        {
            isFever = false;
            HideUI();

            if (skillObj != null && skillObj.activeSelf == false)
            {
                skillObj.SetActive(true);
            }

            this._table = _table;

            // Every regular item starts unselected, which also sets its slot background.
            SetSelected(false);

			title.text = Localization.Localize(this._table.sName);

            // The icon path is built from the SkillData icon number, e.g. icon 12 gives
            // .../skill_12.png.
            icon.overrideSprite = AppFacade.Instance.GetManager<ResourceManager>("ResourceManager")
                .LoadAsset<Sprite>(string.Format("assets/fblobby/res/unpackedimages/skillIcon/skill_{0}.png", _data.icon));
        }
        
        public void SetSelected(bool bSelected)
        {
            if (m_Hook_SetSelected != null)
            {
                m_Hook_SetSelected.Call(this, bSelected);
                return;
            }

            if (m_Fix_SetSelected != null)
            {
                m_Fix_SetSelected.Call(this, bSelected);
            }

            // Suffix for the selected sprite: a selected normal item loads trainning_slot_on.png,
            // and an unselected one loads trainning_slot.png.
            string fileName = bSelected ? "_on" : string.Empty;
            // The slot frame is the Image on whichever sub-object this item type uses.
            Image slot = isFever ? feverObj.GetComponent<Image>() : skillObj.GetComponent<Image>();
            if (isFeverStyle)
            {
                slot.overrideSprite = AssetBundleLoader.LoadSprite(String.Format(this.feverStyleSlotBGImagePath + fileName + ".png"));
            }
            else
            {
                slot.overrideSprite = AssetBundleLoader.LoadSprite(String.Format(this.normalSlotBGImagePath + fileName + ".png"));
            }

            // A selected item can't be clicked again, and the selection marker follows the same
            // flag.
            button.interactable = !bSelected;
            selected.SetActive(bSelected);
        }

        private void HideUI()
        {
            if (m_Hook_HideUI != null)
            {
                m_Hook_HideUI.Call(this);
                return;
            }

            if (m_Fix_HideUI != null)
            {
                m_Fix_HideUI.Call(this);
            }

            if (skillObj != null && skillObj.activeSelf)
            {
                skillObj.SetActive(false);
            }

            if (feverObj != null && feverObj.activeSelf)
            {
                feverObj.SetActive(false);
            }
        }

        public void OnButtonClicked()
        {
            if (m_Hook_OnButtonClicked != null)
            {
                m_Hook_OnButtonClicked.Call(this);
                return;
            }

            if (m_Fix_OnButtonClicked != null)
            {
                m_Fix_OnButtonClicked.Call(this);
            }

            // Switches the training flow to the Description state for this item's table id.
            Singleton<GameManager>.Instance.trainingManager.UpdateTrainingState(TrainingManager.State.Description, id);
        }

        private string normalSlotBGImagePath = "assets/fblobby/res/images/common/frame/trainning_slot";
        private string feverStyleSlotBGImagePath = "assets/fblobby/res/images/common/frame/trainning_style_slot";

        #region Auto Generated Code

        public UITrainingSkillItem() : base() { }

        private static LuaInterface.LuaFunction m_Hook_InitializeFeverItem = null;
        private static LuaInterface.LuaFunction m_Fix_InitializeFeverItem = null;
        private static LuaInterface.LuaFunction m_Hook_SetSelected = null;
        private static LuaInterface.LuaFunction m_Fix_SetSelected = null;
        private static LuaInterface.LuaFunction m_Hook_HideUI = null;
        private static LuaInterface.LuaFunction m_Fix_HideUI = null;
        private static LuaInterface.LuaFunction m_Hook_OnButtonClicked = null;
        private static LuaInterface.LuaFunction m_Fix_OnButtonClicked = null;


        #endregion
    }
}
