-- View/FBGame_Quest.lua: the quests panel (FBGame_Quest). Open asks the server for the quests (GetQuestInfo) and
-- lists them: daily ones (type 1) under DailyList, weekly ones (type 2) under WeeklyList, each with its name, progress
-- and state; the lists are kept in PublicGameData (questDataList, DayDataList, WeekDataList). A quest tapped shows its
-- reward (QuestSubmitInfo), whose SubmitBtn claims it (SubmitQuest): the reward taken shows (QuestRewardWin), the top
-- bar the coins, the list the quest taken and the activity points. The activity boxes (BoxList/ActiveBox<id> daily,
-- WeeklyBox<id> weekly) are claimed the same way once their points are reached (ReceiveActiveBoxReward,
-- ReceiveWeeklyBoxReward). Under ActivityList it lists the mode activities of the
-- schedule (GameActivityMgr), each with its dates; a tap on its title shows the activity's panel (QualifyingActivity
-- for the qualifying season, Multi3On3Activity for the 3v3 one).
-- Reply: [{"detail":{"quest_list":[{"id","name","des","type","schedul","cond_value","complete","getreward","point",
--          "rewards":[{"type","key","value"}]}],"box_list":[{"id","type","point","getreward","rewards"}],
--          "active_point":n,"week_point":n,"coin":n}}]
local FBGame_Quest = {}

local states = { [0] = '', 'Get', 'Taken' }

-- The rewards of a reply as the C#'s list.
local function Rewards(list)
	local RewardData, rewards = import('RewardData'), import('System.Collections.Generic.List`1[[RewardData, Game]]')()
	for _, r in ipairs(list or {}) do rewards:Add(RewardData(r.type, r.key, r.value)) end
	return rewards
end

local function Part(self, name)
	return self.gameObject.transform:Find(name).gameObject:GetComponent(import(name))
end

local ShowQuests

-- A claim's reply: the reward taken shows, the list and the top bar are updated.
local function Claim(self, tag, id, rewards)
	import('HttpModule').instance:CommonAccess(tag, math.tointeger(id), self.gameObject, function(text)
		Part(self, 'QuestSubmitInfo'):OnClose()
		local detail = ShowQuests(self, text)
		Part(self, 'QuestRewardWin'):SetData(rewards)
		import('UsersDataManager').instance.playUserData.coin = math.tointeger(detail.coin)
		import('TopMain').NotifyTopMainUpdate()
	end)
end

ShowQuests = function(self, text)
	local detail = Json.detail(text)
	if detail == nil then return end
	local PublicGameData, QuestData = import('PublicGameData'), import('QuestData')
	import('FBGameQuestContext').Clear()
	local shown = { 0, 0 }
	for _, q in ipairs(detail.quest_list or {}) do
		local data = QuestData()
		data.questID, data.name, data.desc, data.questType = q.id, q.name or '', q.des or '', q.type or 1
		data.schedul, data.cond_value, data.complete, data.getreward, data.point = q.schedul or 0, q.cond_value or 0, q.complete or 0, q.getreward or 0, q.point or 0
		data.rewardList = Rewards(q.rewards)
		PublicGameData.questDataList:Add(data)
		local weekly = data.questType == 2
		local list = weekly and 'WeeklyList' or 'DailyList'
		if weekly then PublicGameData.WeekDataList:Add(data) else PublicGameData.DayDataList:Add(data) end
		local n = shown[weekly and 2 or 1] + 1
		shown[weekly and 2 or 1] = n
		local item = list .. '/Quest' .. n .. '/'
		Game.SetText(self, item .. 'Name', data.name)
		Game.SetText(self, item .. 'Progress', string.format('%d/%d', data.schedul, data.cond_value))
		Game.SetText(self, item .. 'State', states[data.complete + data.getreward])
		SceneUI.Button(self, item .. 'Name', function()
			Part(self, 'QuestSubmitInfo'):ShowQuestInfo(data)
			SceneUI.Button(self, 'QuestSubmitInfo/SubmitBtn', function() Claim(self, 'SubmitQuest', data.questID, data.rewardList[0]) end)
		end)
	end
	if detail.active_point then
		Game.SetText(self, 'ActivePoint', tostring(math.tointeger(detail.active_point) or detail.active_point))
		Game.SetText(self, 'WeekPoint', tostring(math.tointeger(detail.week_point) or 0))
	end
	for _, b in ipairs(detail.box_list or {}) do
		local item = 'BoxList/' .. (b.type == 2 and 'WeeklyBox' or 'ActiveBox') .. math.tointeger(b.id)
		SceneUI.SetText(self, item .. '/Point', tostring(math.tointeger(b.point)))
		SceneUI.SetText(self, item .. '/State', states[b.getreward * 2])
		SceneUI.Button(self, item, function()
			Claim(self, b.type == 2 and 'ReceiveWeeklyBoxReward' or 'ReceiveActiveBoxReward', b.id, Rewards(b.rewards))
		end)
	end
	return detail
end

local panels = { [15] = { 'Multi3On3Activity', 'ShowMultiThreeInfo' }, [16] = { 'QualifyingActivity', 'ShowQualifyingInfo' } }

local function ShowActivities(self)
	for n, a in ipairs(GameActivityMgr.list) do
		local item = 'ActivityList/Activity' .. n
		Game.SetText(self, item .. '/Title', a.name)
		Game.SetText(self, item .. '/Time', os.date('!%Y.%m.%d', a.start_dt // 1000) .. ' ~ ' .. os.date('!%Y.%m.%d', a.end_dt // 1000))
		SceneUI.Button(self, item .. '/Title', function()
			local panel = panels[a.id]
			local view = self.gameObject.transform:Find(panel[1]).gameObject:GetComponent(import(panel[1]))
			view[panel[2]](view)
		end)
	end
end

function FBGame_Quest:Open()
	import('HttpModule').instance:CommonAccess('GetQuestInfo', nil, self.gameObject, function(text) ShowQuests(self, text) end)
	GameActivityMgr.Load(function() ShowActivities(self) end)
end

function FBGame_Quest:Reopen()
	self:Open()
end

return FBGame_Quest
