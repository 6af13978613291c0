-- View/UserHeadFrameWin.lua: the head frame window (UserHeadFrame), opened by UserHeadFrameCtrl.GetUserHeadFrame with
-- the frames held (UserHeadFrameDataHandler.myHeadFrameList). It lists the frames of the frame table
-- (UserHeadFrameDataManager.FrameDataList, ch_headframe) in HeadFrameSlot cells, with their names: a frame not held is
-- locked, the one worn (UsersDataManager.headFrame) marked; a tap on a frame held wears it (UserHeadFrameCtrl.ChangeHeadFrame).
local UserHeadFrameWin = {}

local function Show(self)
	local held = import('UserHeadFrameDataHandler').myHeadFrameList
	local worn = import('UsersDataManager').instance.headFrame
	local frames = import('UserHeadFrameDataManager').FrameDataList
	-- nil until the frame table is loaded (UserHeadFrameDataManager: callers check for it)
	if frames == nil then return end
	for i = 0, frames.Count - 1 do
		local f = frames[i]
		local item = 'Frames/Frame' .. (i + 1)
		local go = self.gameObject.transform:Find(item).gameObject
		local isHeld = held:Contains(f.id)
		go:GetComponent(import('HeadFrameSlot')):SetData(import('UserHeadFrameData')(f.id, f.headType, not isHeld, 0, f.id == worn), nil, nil)
		Game.SetText(self, item .. '/Name', tostring(f.name) .. (f.id == worn and ' (worn)' or isHeld and '' or ' (locked)'))
		if isHeld then
			self.luaTarget:RegisterClick(go, function() UserHeadFrameCtrl.ChangeHeadFrame(f.id, function() Show(self) end) end)
		end
	end
end

function UserHeadFrameWin:Open()
	Show(self)
end

-- UserHeadFrame has no LuaTarget of its own: the window's opening reaches its table through UIContextGlobal.
EventManager.AddListener('UIContext_Open', function(context)
	if context.name == 'UserHeadFrameWin' and UserHeadFrameWin.gameObject ~= nil then
		UserHeadFrameWin:Open()
	end
end)

return UserHeadFrameWin
