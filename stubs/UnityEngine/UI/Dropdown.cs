// Stand-in for the Unity engine (UnityEngine.UI.Dropdown): options, value and the item list built from the template, nothing drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
	{
		public class OptionData
		{
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
			public OptionData(Sprite image) { this.image = image; }
			public string text { get; set; }
			public Sprite image { get; set; }
		}

		public class DropdownItem : MonoBehaviour
		{
			public Text text { get; set; }
			public Image image { get; set; }
			public Toggle toggle { get; set; }
		}

		public class DropdownEvent : UnityEvent<int> { }
		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
		public RectTransform template { get; set; }
		public Text captionText { get; set; }
		public List<OptionData> options { get; set; } = new List<OptionData>();
		int m_Value;
		GameObject m_List, m_Blocker;

		public int value
		{
			get { return m_Value; }
			set
			{
				int v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
				if (v == m_Value) return;
				m_Value = v;
				RefreshShownValue();
				onValueChanged.Invoke(v);
			}
		}

		void RefreshShownValue()
		{
			OptionData data = m_Value < options.Count ? options[m_Value] : null;
			if (captionText != null) captionText.text = data != null ? data.text ?? "" : "";
		}

		public void AddOptions(List<string> options) { foreach (string s in options) this.options.Add(new OptionData(s)); RefreshShownValue(); }
		public void AddOptions(List<Sprite> options) { foreach (Sprite s in options) this.options.Add(new OptionData(s)); RefreshShownValue(); }
		public void ClearOptions() { options.Clear(); m_Value = 0; RefreshShownValue(); }

		// Builds the list under the dropdown from its template: one item a option, the chosen one toggled on.
		public void Show()
		{
			// Unlike Unity, no check is made that the dropdown is active and interactable before
			// the list opens.
			if (m_List != null || template == null) return;
			m_List = CreateDropdownList(template.gameObject);
			m_List.transform.SetParent(template.parent, false);
			m_List.SetActive(true);
			DropdownItem itemTemplate = m_List.GetComponentInChildren<DropdownItem>(true);
			if (itemTemplate != null)
			{
				itemTemplate.gameObject.SetActive(true);
				for (int i = 0; i < options.Count; i++)
				{
					int index = i;
					DropdownItem item = CreateItem(itemTemplate);
					item.transform.SetParent(itemTemplate.transform.parent, false);
					item.gameObject.SetActive(true);
					item.gameObject.name = "Item " + i + (options[i].text != null ? ": " + options[i].text : "");
					if (item.text != null) item.text.text = options[i].text;
					if (item.image != null) item.image.sprite = options[i].image;
					if (item.toggle != null)
					{
						item.toggle.isOn = i == m_Value;
						item.toggle.onValueChanged.AddListener(on => { if (on) { value = index; Hide(); } });
					}
				}
				itemTemplate.gameObject.SetActive(false);
			}
			m_Blocker = CreateBlocker(null);
		}

		public void Hide()
		{
			// The list is destroyed at once; Unity fades it out first and destroys it after a
			// short delay.
			if (m_List != null) DestroyDropdownList(m_List);
			if (m_Blocker != null) DestroyBlocker(m_Blocker);
			m_List = m_Blocker = null;
		}

		protected virtual GameObject CreateDropdownList(GameObject template) { return Instantiate(template); }
		protected virtual void DestroyDropdownList(GameObject dropdownList) { Destroy(dropdownList); }
		protected virtual DropdownItem CreateItem(DropdownItem itemTemplate) { return Instantiate(itemTemplate); }
		/// <summary>
		/// rootCanvas is ignored and the blocker is a bare child of the dropdown; Unity's blocker
		/// covers the root canvas and hides the list when clicked.
		/// </summary>
		protected virtual GameObject CreateBlocker(Canvas rootCanvas) { GameObject blocker = new GameObject("Blocker"); blocker.transform.SetParent(transform, false); return blocker; }
		protected virtual void DestroyBlocker(GameObject blocker) { Destroy(blocker); }

		public virtual void OnPointerClick(PointerEventData eventData) { Show(); }
		public virtual void OnSubmit(BaseEventData eventData) { Show(); }
		public virtual void OnCancel(BaseEventData eventData) { Hide(); }
	}
}
