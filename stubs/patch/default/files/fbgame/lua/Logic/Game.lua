-- Logic/Game.lua: run once by LuaFramework.GameManager (DoFile) when the game's resources are in.
-- Layout of the scripts (under Util.LuaPath):
--   Logic/<Module>.lua  a module: defines the global table <Module> (Game, EventManager, UIContextGlobal, ...).
--                       A module is loaded the first time its name is read, so the C# calls to "Module.Func"
--                       find it; a name with no file stays nil (the call is reported missing).
--   View/<prefab>.lua   a panel's table: returned to the LuaTarget of the panel's prefab (UIContext.name), which
--                       calls its Open/Reopen/Close/UIAwake (from the panel's C#) and Start/OnDestroy with the
--                       table as self (self.gameObject is the panel, self.luaTarget its LuaTarget).
luanet.load_assembly('Assembly-CSharp')

setmetatable(_G, { __index = function(t, name)
	if type(name) == 'string' and package.searchpath('Logic.' .. name, package.path) then
		require('Logic.' .. name)
		return rawget(t, name)
	end
end })

local types = {}
-- A C# class of the game by its full name.
function import(name)
	types[name] = types[name] or luanet.import_type(name)
	return types[name]
end

Game = {}

-- The panel's C# script on the panel a Lua table belongs to.
function Game.Panel(self, className)
	return self.gameObject:GetComponent(import(className))
end

-- Delivers an event from C# to the listeners the scripts registered (EventManager.AddListener).
function Game.EventSendMessage(name, ...)
	EventManager.SendMessage(name, ...)
end

-- A message from the chat socket (channel "ChatChannel"): kept for the chat window (the last 50) and handed to the
-- listeners of the channel (the open chat window, the lobby's chat line) as the line to show, "name: text".
Game.chatLines = {}

function Game.SocketGetMessage(channel, message)
	local ok, chat = pcall(Json.decode, message)
	local line = message
	if ok and type(chat) == 'table' and chat.msg then
		line = chat.name and (chat.name .. ': ' .. chat.msg) or chat.msg
	end
	if channel == 'ChatChannel' then
		table.insert(Game.chatLines, line)
		if #Game.chatLines > 50 then table.remove(Game.chatLines, 1) end
	end
	EventManager.SendMessage(channel, line)
end

-- The lobby's music: the three lobby tracks in turn, each played once (AudioManager asks for the next when one ends).
Game.lobbyTrack = 0

function Game.PlayLobbySound()
	Game.lobbyTrack = Game.lobbyTrack % 3 + 1
	import('AudioManager').Instance:PlayLobbyBGMClip('Lobby_BG' .. Game.lobbyTrack)
end

-- Whether a tutorial is due when a lobby scene is loaded: the guide is on and the player has not finished it (guide
-- step 1000 is the end of the beginners' guide).
function Game.FindTutorial()
	return import('PublicGameData').isGuide and not import('UsersDataManager').GuideIDList:Contains(1000)
end

-- Sets the text of the Text at path under a panel (the list items of the panel's prefab).
function Game.SetText(self, path, text)
	self.gameObject.transform:Find(path).gameObject:GetComponent(import('UnityEngine.UI.Text')).text = text
end

-- The session id of the player's login, which the lobby's requests carry.
function Game.Sid()
	return import('UsersDataManager').instance.playUserData.sid
end

-- Crests (badges) as rewards: a crest's name and text are its I2 terms rune_name_<id> and rune_des_<id> (the crests'
-- terms, as the crest screen shows them; the term itself when absent), its icon the rune icon of that id.
function Game.GetCrestLuaName(id)
	return import('I2.Loc.LocalizationManager').GetTranslation('rune_name_' .. math.tointeger(id))
end

function Game.GetCrestLuaDes(id)
	return import('I2.Loc.LocalizationManager').GetTranslation('rune_des_' .. math.tointeger(id))
end

function Game.GetCrestIconPath(id)
	return 'assets/fblobby/res2/images/runeicon/' .. math.tointeger(id) .. '.png'
end

-- The settings window's saved vibration switch (PlayerPrefs SetVibrate, 0 on; see View/SettingWindow.lua).
import('GlobalConfigureManager').OPEN_VIBRATION = import('UnityEngine.PlayerPrefs').GetInt('SetVibrate') == 0
