-- Logic/SceneUI.lua: the rows of a scene's Lua table (a scene's objects, unlike a panel prefab's, are not made when
-- asked for): Find(self, path) gives the object at path under the scene's root, made when it is not there yet;
-- SetText(self, path, text) sets the Text there.
SceneUI = {}

function SceneUI.Find(self, path)
	local t = self.gameObject.transform
	for part in path:gmatch('[^/]+') do
		local child = t:Find(part)
		if child == nil then
			local go = import('UnityEngine.GameObject')(part)
			go.transform:SetParent(t, false)
			child = go.transform
		end
		t = child
	end
	return t.gameObject
end

function SceneUI.SetText(self, path, text)
	local go = SceneUI.Find(self, path)
	local Text = import('UnityEngine.UI.Text')
	local label = go:GetComponent(Text) or go:AddComponent(Text)
	label.text = text
end

-- A button at path whose tap calls func.
function SceneUI.Button(self, path, func)
	local go = SceneUI.Find(self, path)
	if go:GetComponent(import('UnityEngine.UI.Button')) == nil then go:AddComponent(import('UnityEngine.UI.Button')) end
	self.luaTarget:RegisterClick(go, func)
end

-- A lobby sub-scene's back (the top bar's, which the scene binds to its table's ReturnMain), as the first commit's
-- sub-scenes return (FBGameRune.ReturnMain, FE_GameReplay.OnReturnMain): the lobby scene loaded with a fade; its start
-- (FEGameMainUIStart.LoadPanel) reopens the screen on top of the stack. The screens loaded in the sub-scene go with it,
-- so they are forgotten first, as the other scene changes do (FBGame_Main.ReturnToTitle, FBInGameTempJump): a screen
-- the sub-scene only hid (the lobby's panel under the quests) would else count as loaded and never be made again.
function SceneUI.ReturnMain()
	import('FENoScenceWinMgr').LoadedList:Clear()
	import('FEPOPWINMgr').winLoadedList:Clear()
	import('UISceneMgr').instance:LoadSceneAsync('gameMain', import('SceneLoading').LoadingType.FadeInOut, nil, nil, nil)
end
