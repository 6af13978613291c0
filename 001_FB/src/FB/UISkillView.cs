/*
 * Builds one UISkillToggle per SkillFeverStyleTable row under skillViewRoot and binds them all to
 * one character slot. Initialize has to run first, because it creates the skillToggles array that
 * SetToggleListener walks. SetToggleListener then gives every toggle the slot's character index,
 * refreshes it and hooks its value change to OnToggleChanged.
 */
using FB;
using UnityEngine;

namespace FB
{
    public class UISkillView : MonoBehaviour
    {
        /// <summary>
        ///
        /// 컴포넌트 연결
        ///
        /// 1. UISlotInfo.skillView
        /// 2. UISkillView.skillViewRoot
        ///    prefab
        /// 3. self
        ///
        /// </summary>

        // ========================================
        // 컴포넌트
        // ========================================

        public GameObject prefab;

        // Inspector 연결
        public Transform skillViewRoot;

        // ========================================
        // 변수
        // ========================================

        private UISkillToggle[] skillToggles;

        // ========================================
        // 함수
        // ========================================

        // 초기화
        public void Initialize(int index)
        {
            // 동적 생성

            skillToggles = new UISkillToggle[SkillFeverStyleTable.GetRowList().Count];

            // Next free slot in skillToggles, which was sized to the row count.
            int count = 0;
            foreach (SkillFeverStyleTable.Row row in SkillFeverStyleTable.GetRowList())
            {
                GameObject obj = Instantiate(prefab);
                skillToggles[count] = obj.GetComponent<UISkillToggle>();
                skillToggles[count].label.text = row.animation;
                // The row id becomes the fever style id that the toggle adds to or removes from
                // the character's feverStyles.
                skillToggles[count].id = (uint)row.id;
                obj.transform.SetParent(skillViewRoot);
                obj.transform.Reset();
                ++count;
            }

            // Deactivated only after the loop, so every copy was instantiated from an active
            // template.
            prefab.SetActive(false);

            // 리스너 셋팅
            SetToggleListener(index);
        }

        // 리스너 설정 (캐릭터가 갱신될 때마다)
        public void SetToggleListener(int index)
        {
            // 만들어두었던 스킬토글 유아이 갱신 (froce서버에서 정보 받아온 후)
            // 동시에 변수값 레퍼런스 셋팅

            for (int i = 0; i < skillToggles.Length; ++i)
            {
                // A per-iteration copy is needed because the lambda captures a variable. Capturing
                // i would make every listener read its final value, skillToggles.Length, which is
                // out of range.
                int localIndex = i;
                skillToggles[localIndex].index = index;
                skillToggles[localIndex].UpdateUI();
                skillToggles[localIndex].toggle.onValueChanged.AddListener((a) => { skillToggles[localIndex].OnToggleChanged(); });
            }
        }
    }
}
