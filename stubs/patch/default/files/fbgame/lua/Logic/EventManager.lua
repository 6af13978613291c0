-- Logic/EventManager.lua: the scripts' events. Listeners register by event name; SendMessage (from C# through
-- Game.EventSendMessage, LuaScriptMgr.DispatchLuaEvent, or from the scripts) calls each with the event's data.
EventManager = { listeners = {} }

function EventManager.AddListener(name, func)
	local list = EventManager.listeners[name] or {}
	EventManager.listeners[name] = list
	for _, f in ipairs(list) do
		if f == func then return end
	end
	table.insert(list, func)
end

function EventManager.RemoveListener(name, func)
	local list = EventManager.listeners[name] or {}
	for i, f in ipairs(list) do
		if f == func then
			table.remove(list, i)
			return
		end
	end
end

function EventManager.SendMessage(name, ...)
	local list = EventManager.listeners[name]
	if list == nil then return end
	for _, f in ipairs({ table.unpack(list) }) do
		f(...)
	end
end
