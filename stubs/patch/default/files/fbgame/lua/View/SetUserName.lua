-- View/SetUserName.lua: the pop-up of a new account's first name (SetUserName.prefab, no C# of its own). Start binds
-- its OK button; OK sends the name typed in NameInput (SetUserName over the func socket, which login opened) and,
-- once the server takes it, goes on into the lobby as the title's login does.
local SetUserName = {}

function SetUserName:Start()
	local input = self.gameObject.transform:Find('NameInput').gameObject:GetComponent(import('UnityEngine.UI.InputField'))
	local ok = self.gameObject.transform:Find('OkButton').gameObject
	ok:GetComponent(import('UnityEngine.UI.Button'))
	self.luaTarget:AddClick(ok, function() self:Submit(input.text) end)
end

function SetUserName:Submit(name)
	local callBack = import('CHSocket.CallBack')()
	callBack.success = function(text)
		import('UsersDataManager').instance.playUserData.userName = name
		import('FEPOPWINMgr').ClosePOPWIN(import('SetUserNameContext')(), nil)
		import('UIContextMgr').Clear()
		import('UISceneMgr').instance:LoadSceneAsync('gameMain', import('SceneLoading').LoadingType.ProgressBar, nil, nil, nil)
	end
	local args = '{"name":"' .. name:gsub('[\\"]', '\\%0') .. '"}'
	import('CHFuncSocket').instance:Request(import('FuncNetTag').SetUserName, args, callBack)
end

return SetUserName
