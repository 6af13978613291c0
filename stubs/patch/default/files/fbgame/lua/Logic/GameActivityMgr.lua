-- Logic/GameActivityMgr.lua: the mode activities' schedule, as the lobby's C# asks it (FEGameMainUIStart.FunctionLuaCall):
-- Load asks the server (GetGameModeActivity) when the lobby opens; an activity is going between its start and end.
-- Until the schedule is in, none is going.
-- Reply: [{"detail":{"activity_list":[{"id","name","start_dt","end_dt"}],"nowdt"}}] (times in ms)
GameActivityMgr = { list = {} }

function GameActivityMgr.Load(callback)
	import('HttpModule').instance:CommonAccess('GetGameModeActivity', nil, nil, function(text)
		local detail = Json.detail(text)
		if detail == nil then return end
		GameActivityMgr.list = detail.activity_list or {}
		if callback then callback() end
	end)
end

function GameActivityMgr.Find(id)
	for _, a in ipairs(GameActivityMgr.list) do
		if a.id == id then return a end
	end
end

-- 0 not started (or not known), 1 going, 2 ended
function GameActivityMgr.CheckActivityStatus(id)
	local a, now = GameActivityMgr.Find(id), os.time() * 1000
	if a == nil or now < a.start_dt then return 0 end
	return now < a.end_dt and 1 or 2
end

function GameActivityMgr.CheckActivityGoing(id)
	return GameActivityMgr.CheckActivityStatus(id) == 1
end

GameActivityMgr.CheckActivityOpen = GameActivityMgr.CheckActivityGoing

-- The start day of an activity (yyyy.mm.dd), for the "opens at" message
function GameActivityMgr.GetActivityStart(id)
	local a = GameActivityMgr.Find(id)
	return a and os.date('!%Y.%m.%d', a.start_dt // 1000) or ''
end
