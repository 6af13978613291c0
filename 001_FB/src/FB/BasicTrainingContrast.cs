/*
 * Sets up the starting state of basic training. It hides the play buttons, common UI and fever
 * button, resets tasks, shows only the user at the start position, disables the helper, supporter
 * and healer, and starts the beginner intro. When every group is cleared and a dialog instance
 * exists, it shows the current group's localized all-clear message, and pressing OK calls
 * DisablePanel. OnExit takes that listener back off the shared OK button, marks the intro as
 * skipped and stops it.
 */
using UnityEngine;
using LuaInterface;
using SLua;

namespace FB
{
    [Hotfix]
    public class BasicTrainingContrast : BasicTrainingBehaviour
    {
        public override CharacterBehaviour.ID charBehavID { get { return CharacterBehaviour.ID.None; } }

        protected override void OnEnable()
        {
            Singleton<GameManager>.Instance.ui.plays.buttonRoot.SetActive(false);
            Singleton<GameManager>.Instance.ui.SetCommonUI(false);
            Singleton<GameManager>.Instance.ui.plays.controls.feverButton.gameObject.SetActive(false);
            uiController.buttonHighlight.SetActive(false);
            ResetTasks();
            SetActiveUser(true);
            SetUserPosition(startUserPosition, startUserYaw);
            basicTrainingManager.SetActiveHelper(false);
            basicTrainingManager.SetActiveSupporter(false);
            basicTrainingManager.SetActiveHealer(false);
            basicTrainingManager.introSkipped = false;
            basicTrainingManager.StartBegginerIntro();
            user.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.None);
            helper.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.None);
            supporter.stat.statuesEffect.Set(CharacterStatuesEffect.DefaultMode.None);

            if (basicTrainingManager.IsAllCleared() && UIDialog.Instance != null)
            {
                uiController.panel.SetActive(true);
                // groupDialogue is indexed with currentGroup - 1, so group 1 reads element 0.
                UIDialog.ShowOk(Localization.Localize(basicTrainingManager.groupDialogue[basicTrainingManager.basicTrainingPrefs.currentGroup - 1].allClearDialogueKey));
                UIDialog.Instance.okButton.onClick.AddListener(basicTrainingManager.DisablePanel);
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            if (UIDialog.Instance != null) UIDialog.Instance.okButton.onClick.RemoveListener(basicTrainingManager.DisablePanel);
            basicTrainingManager.introSkipped = true;
            basicTrainingManager.StopBeginnerIntro();
        }
    }
}
