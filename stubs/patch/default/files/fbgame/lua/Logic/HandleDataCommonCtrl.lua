-- Logic/HandleDataCommonCtrl.lua: requests whose replies several screens share. GetCrestInfo(type) (the lobby's
-- crest button, FBGame_Main.OnEnterGameCrest) asks the server for the crests (GetCrestRunInfo), keeps the reply in
-- HandleDataCommonCtrl.crests and opens the crest screen (GameCrestContext).
HandleDataCommonCtrl = {}

function HandleDataCommonCtrl.GetCrestInfo(type)
	import('HttpModule').instance:CommonAccess('GetCrestRunInfo', type, nil, function(text)
		HandleDataCommonCtrl.crests = Json.detail(text)
		import('UIContextMgr').Push(import('GameCrestContext')(), nil, nil)
	end)
end
