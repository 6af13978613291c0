-- View/MyUserInfoPanel.lua: the profile card (MyUserInfo). ShowUserInfo opens its first tab: the player's base
-- information (name, id, level, heroes, friends, credit), favourite heroes and record.
local MyUserInfoPanel = {}

function MyUserInfoPanel:ShowUserInfo(table)
	Game.Panel(self, 'MyUserInfo'):OnClickTab1()
end

return MyUserInfoPanel
