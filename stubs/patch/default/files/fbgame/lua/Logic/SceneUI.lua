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
