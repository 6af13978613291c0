-- Logic/CommonUlities.lua: helpers the C# calls. ShowSetting is the top bar's settings button (TopMain.OnShowSetting):
-- it opens the settings window as the lobby's own settings button does (FBGame_Main.OnShowSetting).
CommonUlities = {}

function CommonUlities.ShowSetting()
	import('UIContextMgr').Push(import('SettingWindowUIContext')())
end
