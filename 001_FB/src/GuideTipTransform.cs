#if UI_OLD
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System.Collections.Generic;

public class GuideTipTransform : FEWINUIBehaviour
{
    public Button btn;
    public Text txt_btn;
    public Text txt_tip;
    public Image[] img_guidarr;
    public GameObject[] showLights;
    public Text txt_step;
    private gametype type;
    public Text txt_shoot;
    public Text txt_pass;
    public Text txt_dribble;
    public Text txt_postup;
    public GameObject obj_homeball;
    public GameObject obj_awayball;
    public Image img_iphone_bg;

    private int index;
    public Button btn_JumpStep;
    public GameObject obj_FirstTipsForReward;
    public List<Guide_tip_mask_base> mask_base_list;
    public Material _material;

    public class Guide_tip_mask_base
    {
        public Vector2 tiling;
        public Vector2 offset;

        private float tiling_x;
        private float tiling_y;

        private float offset_x;
        private float offset_y;

        public Guide_tip_mask_base(float tx, float ty, float ox, float oy)
        {
            tiling_x = tx;
            tiling_y = ty;

            offset_x = ox;
            offset_y = oy;

            tiling = new Vector2(tiling_x, tiling_y);
            offset = new Vector2(offset_x, offset_y);
        }
    }

    enum gametype
    {
        home,
        away
    }

    static LuaInterface.LuaFunction m_Hook_OnEnable = null;
    static LuaInterface.LuaFunction m_Fix_OnEnable;
    static LuaInterface.LuaFunction m_Hook_OnClickIKnow = null;
    static LuaInterface.LuaFunction m_Fix_OnClickIKnow;
    static LuaInterface.LuaFunction m_Hook_SetImagArr = null;
    static LuaInterface.LuaFunction m_Fix_SetImagArr;
    static LuaInterface.LuaFunction m_Hook_GetReward = null;
    static LuaInterface.LuaFunction m_Fix_GetReward;
    static LuaInterface.LuaFunction m_Hook_GetReward_1 = null;
    static LuaInterface.LuaFunction m_Fix_GetReward_1;
    static LuaInterface.LuaFunction m_Hook_GetRewardAfter = null;
    static LuaInterface.LuaFunction m_Fix_GetRewardAfter;
    static LuaInterface.LuaFunction m_Hook_OnClickJumpStep = null;
    static LuaInterface.LuaFunction m_Fix_OnClickJumpStep;
    static LuaInterface.LuaFunction m_Hook_SetMask = null;
    static LuaInterface.LuaFunction m_Fix_SetMask;
    static LuaInterface.LuaFunction m_Hook_SetHomAwayType = null;
    static LuaInterface.LuaFunction m_Fix_SetHomAwayType;
    static LuaInterface.LuaFunction m_Hook_CreateMaskBase = null;
    static LuaInterface.LuaFunction m_Fix_CreateMaskBase;
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    private void OnEnable()
    {

        if (m_Hook_OnEnable != null)
        {
            m_Hook_OnEnable.Call(this);
        }
        else
        {
            if (m_Fix_OnEnable != null)
            {
                m_Fix_OnEnable.Call(this);
            }
            CreateMaskBase();
            type = gametype.home;
            SetMask(mask_base_list[0].tiling, mask_base_list[0].offset);
            SetImagArr(1);
            SetHomAwayType();
            txt_tip.gameObject.SetActive(true);
            index = 1;
            txt_step.text = index + "/" + (img_guidarr.Length - 1);

            if (!SingletonNoMono<GameActivityDataManager>.instance.guideRewardReceiveIDList.Contains(1))
            {
                obj_FirstTipsForReward.SetActive(true);
                btn_JumpStep.gameObject.SetActive(false);
            }
            else
            {
                obj_FirstTipsForReward.SetActive(false);
                btn_JumpStep.gameObject.SetActive(true);
            }

            SceneData.LayoutOperation = ((int)Scenariom_Action.Guid_Home_GuideTipsDetial).ToString();
        }
    }

    public void OnClickIKnow()
    {
        if (m_Hook_OnClickIKnow != null)
        {
            m_Hook_OnClickIKnow.Call(this);
        }
        else
        {
            if (m_Fix_OnClickIKnow != null)
            {
                m_Fix_OnClickIKnow.Call(this);
            }
            if (!SingletonNoMono<GameActivityDataManager>.instance.guideRewardReceiveIDList.Contains(1))
            {
                if (index == img_guidarr.Length - 1)
                {
                    GetReward(1);
                }
            }


            if (index == img_guidarr.Length - 1)
            {
                if (SingletonNoMono<GameActivityDataManager>.instance.guideRewardReceiveIDList.Contains(1))
                {
                    FEPOPWindowUI.instance.ShowOk("已完成引导", gameObject, "OnClickJumpStep");
                }
                return;
            }


            index++;
            switch (index)
            {
                case 1:
                    SceneData.LayoutOperation = ((int)Scenariom_Action.Guid_Home_GuideTipsDetial).ToString();
                    break;
                case 3:
                    SceneData.LayoutOperation = ((int)Scenariom_Action.Guide_Home_GuideTipsMove).ToString();
                    break;
                case 5:
                    SceneData.LayoutOperation = ((int)Scenariom_Action.Guide_Home_GuideTipsShoot_two_point).ToString();
                    break;
                case 7:
                    SceneData.LayoutOperation = ((int)Scenariom_Action.Guide_Home_GuideTipsShoot_three_point).ToString();
                    break;
                case 10:
                    SceneData.LayoutOperation = ((int)Scenariom_Action.Guide_Home_GuideTipsPass).ToString();
                    break;
                case 14:
                    SceneData.LayoutOperation = ((int)Scenariom_Action.Guide_Home_GuideTipsBack_and_breakthrough).ToString();
                    break;
            }


            SetImagArr(index);

            if (index == 6 || index == 8 || index == 10 || index == 12)
            {
                type = gametype.away;
            }
            else
            {
                type = gametype.home;
            }

            if (index - 1 < mask_base_list.Count)
            {
                SetMask(mask_base_list[index - 1].tiling, mask_base_list[index - 1].offset);
            }

            SetHomAwayType();

            if (index == img_guidarr.Length - 1)
            {
                if (SingletonNoMono<GameActivityDataManager>.instance.guideRewardReceiveIDList.Contains(1))
                {
                    txt_btn.text = "确定";
                }
                else
                {
                    txt_btn.text = "领奖";
                }
            }

            txt_step.text = index + "/" + (img_guidarr.Length - 1);
            txt_tip.gameObject.SetActive(true);
        }
    }

    private void SetImagArr(int _index)
    {
        if (m_Hook_SetImagArr != null)
        {
            m_Hook_SetImagArr.Call(this, _index);
        }
        else
        {
            if (m_Fix_SetImagArr != null)
            {
                m_Fix_SetImagArr.Call(this, _index);
            }
            for (int i = 0; i < img_guidarr.Length; i++)
            {
                if (i == _index)
                {
                    img_guidarr[i].gameObject.SetActive(true);
                }
                else
                {
                    img_guidarr[i].gameObject.SetActive(false);
                }
            }
        }
    }

    void GetReward(int id)
    {
        if (m_Hook_GetReward != null)
        {
            m_Hook_GetReward.Call(this, id);
        }
        else
        {
            if (m_Fix_GetReward != null)
            {
                m_Fix_GetReward.Call(this, id);
            }
            HttpModule.instance.ReceiveGuideReward(id, new CHSocket.CallBackData(SingletonNoMono<GameActivityDataManager>.instance.GetGuideReward), () =>
            {
                if (this == null)
                {
                    return;
                }
                List<RewardData> list = null;
                if (SingletonNoMono<GameActivityDataManager>.instance.guideRewardReceiveLocalData.TryGetValue(id, out list))
                {
                    RewardData.GetRewardDataList(list);
                    FEPOPWINMgr.ShowPOPWin(new PopRewardsWindowWContext(I2.Loc.LocalizationManager.GetTranslation("TipInfo36"), list, GetRewardType.Activity));

                    PopRewardsWindow.activitiClickExit = OnClickJumpStep;

                    TopMain.NotifyTopMainUpdate();
                    txt_btn.text = "确定";
                    return;
                }
            });
        }
    }

    void GetReward(string info)
    {
        if (m_Hook_GetReward_1 != null)
        {
            m_Hook_GetReward_1.Call(this, info);
        }
        else
        {
            if (m_Fix_GetReward_1 != null)
            {
                m_Fix_GetReward_1.Call(this, info);
            }
            JsonReader reader = new JsonReader(info);
            while (reader.Read())
            {
                if (JsonUtil.IsArrayEndToken(reader)) { break; }
                if (JsonUtil.IsPropertyName(reader, "rewards"))
                {
                    RewardData.GetRewardsListToUsersData(reader, out rd);
                }
            }
        }
    }
    int reward_value;

    List<RewardData> rd;

    private void GetRewardAfter()
    {
        if (m_Hook_GetRewardAfter != null)
        {
            m_Hook_GetRewardAfter.Call(this);
        }
        else
        {
            if (m_Fix_GetRewardAfter != null)
            {
                m_Fix_GetRewardAfter.Call(this);
            }
        }

    }

    public void OnClickJumpStep()
    {
        if (m_Hook_OnClickJumpStep != null)
        {
            m_Hook_OnClickJumpStep.Call(this);
        }
        else
        {
            if (m_Fix_OnClickJumpStep != null)
            {
                m_Fix_OnClickJumpStep.Call(this);
            }
            gameObject.SetActive(false);
            SceneData.LayoutOperation = ((int)Scenariom_Action.FBG_Main_Guide_OK).ToString();
        }
    }

    private void SetMask(Vector2 tiling, Vector2 offset)
    {
        if (m_Hook_SetMask != null)
        {
            m_Hook_SetMask.Call(this, tiling, offset);
        }
        else
        {
            if (m_Fix_SetMask != null)
            {
                m_Fix_SetMask.Call(this, tiling, offset);
            }
            _material.SetTextureScale("_Mask", tiling);
            _material.SetTextureOffset("_Mask", offset);
        }
    }

    public void SetHomAwayType()
    {
        if (m_Hook_SetHomAwayType != null)
        {
            m_Hook_SetHomAwayType.Call(this);
        }
        else
        {
            if (m_Fix_SetHomAwayType != null)
            {
                m_Fix_SetHomAwayType.Call(this);
            }
            if (type == gametype.away)
            {
                txt_shoot.text = "盖帽";
                txt_pass.text = "抢断";
                txt_postup.text = "防守";
                txt_dribble.text = "自动盯防";

                obj_awayball.SetActive(true);
                obj_homeball.SetActive(false);
            }
            else
            {
                txt_shoot.text = "投篮";
                txt_pass.text = "传球";
                txt_postup.text = "背身单打";
                txt_dribble.text = "突破";

                obj_awayball.SetActive(false);
                obj_homeball.SetActive(true);
            }
        }

    }

    void CreateMaskBase()
    {
        if (m_Hook_CreateMaskBase != null)
        {
            m_Hook_CreateMaskBase.Call(this);
        }
        else
        {
            if (m_Fix_CreateMaskBase != null)
            {
                m_Fix_CreateMaskBase.Call(this);
            }
            mask_base_list = new List<Guide_tip_mask_base>();
            Guide_tip_mask_base w1, w2, w3, w4, w5, w6, w7, w8, w9, w10, w11, w12, w13, w14;
            w1 = new Guide_tip_mask_base(1.63f, 1.72f, 0.22f, -1.03f);
            w2 = new Guide_tip_mask_base(1.63f, 1.72f, -0.91f, -1.18f);
            w3 = new Guide_tip_mask_base(3.65f, 2.05f, 0.03f, 0.02f);
            w4 = new Guide_tip_mask_base(1.19f, 0.37f, -0.53f, 0.52f);
            w5 = new Guide_tip_mask_base(4.6f, 2.48f, -3.75f, 0.16f);
            w6 = new Guide_tip_mask_base(4.6f, 2.48f, -3.75f, 0.16f);
            w7 = new Guide_tip_mask_base(5.38f, 2.88f, -3.78f, 0.18f);
            w8 = new Guide_tip_mask_base(5.38f, 2.88f, -3.78f, 0.18f);
            w9 = new Guide_tip_mask_base(5.38f, 2.88f, -3.96f, -0.4f);
            w10 = new Guide_tip_mask_base(5.38f, 2.88f, -3.96f, -0.4f);
            w11 = new Guide_tip_mask_base(5.38f, 2.88f, -4.53f, -0.59f);
            w12 = new Guide_tip_mask_base(5.38f, 2.88f, -4.53f, -0.59f);
            w13 = new Guide_tip_mask_base(5.38f, 2.88f, -4.53f, -1.22f);
            w14 = new Guide_tip_mask_base(5.38f, 2.88f, -3.06f, 0.18f);

            if (PublicGameData.IfPad)
            {
                w1 = new Guide_tip_mask_base(1.63f, 1.72f, 0.22f, -1.03f);
                w2 = new Guide_tip_mask_base(1.63f, 1.72f, -0.91f, -1.18f);
                w3 = new Guide_tip_mask_base(2.92f, 2.05f, 0.05f, 0.06f);
                w4 = new Guide_tip_mask_base(1.19f, 0.37f, -0.53f, 0.52f);
                w5 = new Guide_tip_mask_base(3.56f, 2.48f, -2.75f, 0.16f);
                w6 = new Guide_tip_mask_base(3.56f, 2.48f, -2.75f, 0.16f);
                w7 = new Guide_tip_mask_base(4.34f, 2.88f, -2.81f, 0.18f);
                w8 = new Guide_tip_mask_base(4.34f, 2.88f, -2.81f, 0.18f);
                w9 = new Guide_tip_mask_base(4.10f, 2.88f, -2.78f, -0.32f);
                w10 = new Guide_tip_mask_base(4.10f, 2.88f, -2.78f, -0.32f);
                w11 = new Guide_tip_mask_base(4.29f, 2.88f, -3.48f, -0.48f);
                w12 = new Guide_tip_mask_base(4.29f, 2.88f, -3.48f, -0.48f);
                w13 = new Guide_tip_mask_base(4.03f, 2.88f, -3.23f, -1.02f);
                w14 = new Guide_tip_mask_base(4.33f, 2.88f, -2.15f, 0.18f);
            }

            mask_base_list.Add(w1);
            mask_base_list.Add(w2);
            mask_base_list.Add(w3);
            mask_base_list.Add(w4);
            mask_base_list.Add(w5);
            mask_base_list.Add(w6);
            mask_base_list.Add(w7);
            mask_base_list.Add(w8);
            mask_base_list.Add(w9);
            mask_base_list.Add(w10);
            mask_base_list.Add(w11);
            mask_base_list.Add(w12);
            mask_base_list.Add(w13);
            mask_base_list.Add(w14);
        }
    }
}
#endif
