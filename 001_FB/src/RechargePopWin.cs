/*
 * Shows the recharge store. Open plays the in-tweens and requests the goods list, and
 * ParceGoodsList streams the reply into PublicGameData.goodsData before UpdateSlotList binds each
 * slot to ClickRecharge. A slot click requests a payment order for its product id, and the reply
 * goes through OnSuccessRquestPayOrder and ParceOrder, which take the server id out of it. Lua can
 * take over both reply handlers: a hook function replaces the C# body entirely, while the first
 * and last functions run before and after it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

	internal class RechargePopWinContext:WUIContext
	{
		public RechargePopWinContext()
			: base("assets/fblobby/res/prefab/popwin/popwiniii/RechargePopWin.prefab",new string[]{"FBGame_Main/POP"})
		{
			
		}
	}

	public class RechargePopWin : FEWINUIBehaviour 
	{
		public RechargeSlot[] slots;

		/// <summary>
		/// These are static, so a Lua function set here applies to every RechargePopWin instance.
		/// All six default to null, which leaves the C# path running alone.
		/// </summary>
		private static LuaInterface.LuaFunction m_Hook_OnSuccessRquestPayOrder = null;
		private static LuaInterface.LuaFunction m_Fix_first_OnSuccessRquestPayOrder;
		private static LuaInterface.LuaFunction m_Fix_last_OnSuccessRquestPayOrder;
		private static LuaInterface.LuaFunction m_Hook_ParceOrder;
		private static LuaInterface.LuaFunction m_Fix_first_ParceOrder;
		private static LuaInterface.LuaFunction m_Fix_last_ParceOrder;
		
		public override void Open()
		{
			base.Open();
            CommonFunc.HOTweenRestartById("RechargePopWinIn", null);
            CommonFunc.HOTweenRestartById("RechargePopWinColIn", null);
            HttpModule.instance.GetGoodsList(null, ParceGoodsList);
		}

		// recharge
		public void ClickRecharge(string pid)
		{
			HttpModule.instance.RequestPaymentOrder(pid, null, OnSuccessRquestPayOrder);
		}
		private void ParceGoodsList(string text)
		{
			LitJson.JsonReader reader = new LitJson.JsonReader(text);
			GoodsData goodsData = new GoodsData();
			// The shared list is cleared before parsing, so it only holds the latest reply. Each
			// object start begins a new entry and each object end appends it, so an object with no
			// known keys still adds an empty entry.
			PublicGameData.goodsData.Clear();
			while (reader.Read())
			{
				if (JsonUtil.IsArrayEndToken(reader)) 
				{
					break;
				} 
				else if (JsonUtil.IsObjectStartToken(reader)) 
				{
					goodsData = new GoodsData();
				}
				else if (JsonUtil.IsObjectEndToken(reader))
				{
					PublicGameData.goodsData.Add(goodsData);
				}
				else if (JsonUtil.IsPropertyToken(reader))	
				{
					if (JsonUtil.IsPropertyName(reader, "id"))
					{
						goodsData.pid = JsonUtil.GetValue(reader);
					}
					else if (JsonUtil.IsPropertyName (reader, "price"))
					{
						// float.Parse and int.Parse throw on non-numeric text, which ends parsing
						// before UpdateSlotList runs and leaves the list partly filled.
						goodsData.price = float.Parse(JsonUtil.GetValue(reader));
					}
					else if (JsonUtil.IsPropertyName (reader, "count"))
					{
						goodsData.count = int.Parse(JsonUtil.GetValue(reader));
					}
					else if (JsonUtil.IsPropertyName (reader, "name"))
					{
						goodsData.name = JsonUtil.GetValue(reader);
					}
				}
			}
			UpdateSlotList();
		}

		private void UpdateSlotList()
		{
			if (null != slots)
			{
				int dataCount = PublicGameData.goodsData.Count;
				int length = slots.Length;
				for (int i = 0; i < length; i++)
				{
					// Only the first min(slots, goods) slots get data. With six slots and four
					// goods, slots 4 and 5 keep whatever they showed before.
					if(i<dataCount)
					{
						slots[i].SetData(PublicGameData.goodsData[i],ClickRecharge);
					}
				}
			}
		}
		
		private void OnSuccessRquestPayOrder(string content)
		{
			if (m_Hook_OnSuccessRquestPayOrder != null)
			{
				// With a hook set, neither the C# parse nor the last function runs.
				m_Hook_OnSuccessRquestPayOrder.Call(new object[]{this, content});
				return;
			}
			if (m_Fix_first_OnSuccessRquestPayOrder != null)
			{
				m_Fix_first_OnSuccessRquestPayOrder.Call(new object[]{this, content});
			}
			int serverid = 0;
			LitJson.JsonReader reader = new LitJson.JsonReader (content);
			while (reader.Read()) {
				if (JsonUtil.IsArrayEndToken(reader)) 
				{
					break;
				} 
				else if (JsonUtil.IsPropertyToken(reader)) 
				{
					if (JsonUtil.IsPropertyName (reader, "server_id"))
					{
						serverid = int.Parse(JsonUtil.GetValue(reader));
					} 
					else if (JsonUtil.IsPropertyName (reader, "order")) 
					{
						// ParceOrder gets the server id read so far, so server_id must come before
						// the order key in the reply. Otherwise 0 is passed and then stored in the
						// player's data.
						ParceOrder(reader,serverid);
					}
				}
			}
			if (m_Fix_last_OnSuccessRquestPayOrder != null)
			{
				m_Fix_last_OnSuccessRquestPayOrder.Call(new object[]{this, content});
			}
		}
		
		private void ParceOrder(LitJson.JsonReader reader,int serverid)
		{
			if (m_Hook_ParceOrder != null)
			{
				m_Hook_ParceOrder.Call(new object[]{this, reader, serverid});
				return;
			}
			if (m_Fix_first_ParceOrder != null)
			{
				m_Fix_first_ParceOrder.Call(new object[]{this, reader, serverid});
			}
			string orderSerial = string.Empty;
			string goodsId = string.Empty;
			string paras = string.Empty;
			string name = string.Empty;
			// This reads from the caller's reader, so the order's tokens are consumed here up to
			// the first array end.
			while (reader.Read()) 
			{
				if (JsonUtil.IsArrayEndToken(reader)) 
				{
					break;
				} 
				else if (JsonUtil.IsPropertyToken(reader)) 
				{
					if (JsonUtil.IsPropertyName(reader,"order_serial"))
					{
						orderSerial = JsonUtil.GetValue(reader);
					}
					else if (JsonUtil.IsPropertyName (reader, "goods_id")) 
					{
						goodsId = JsonUtil.GetValue (reader);
					}
					else if(JsonUtil.IsPropertyName(reader,"params"))
					{
						paras = JsonUtil.GetValue(reader);
					}
					else if(JsonUtil.IsPropertyName(reader,"name"))
					{
						name = JsonUtil.GetValue(reader);
					}
				}
			}
			if (!serverid.Equals (UsersDataManager.instance.playUserData.serverid))
			{
				UsersDataManager.instance.playUserData.serverid = serverid;
			}
			if (m_Fix_last_ParceOrder != null)
			{
				m_Fix_last_ParceOrder.Call(new object[]{this, reader, serverid});
			}
		}
		
		public void OnclickClose()
		{
                FEPOPWINMgr.ClosePOPWIN(context);
            PlayTween();
		}

        private void PlayTween()
        {
            CommonFunc.HOTweenRestartById("RechargePopWinOut", null);
            CommonFunc.HOTweenRestartById("RechargePopWinColOut", null);
        }
	}
