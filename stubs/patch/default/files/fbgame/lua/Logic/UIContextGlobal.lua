-- Logic/UIContextGlobal.lua: the screen stack as the scripts see it. UIContextMgr tells PrepareUI before a screen
-- loads (its panel's script is read ahead), FEUIBehaviour tells OpenUI/ReopenUI as the screen opens; the screen on
-- top is UIContextGlobal.current, and "UIContext_Open" goes to the listeners.
UIContextGlobal = {}

function UIContextGlobal.PrepareUI(context)
	import('LuaTarget').Preload('View.' .. context.name)
end

function UIContextGlobal.OpenUI(context)
	UIContextGlobal.current = context
	EventManager.SendMessage('UIContext_Open', context)
end

function UIContextGlobal.ReopenUI(context)
	UIContextGlobal.OpenUI(context)
end
