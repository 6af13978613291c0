-- View/SettingWindow.lua: the settings window (SettingWindow.prefab, no C# of its own). Start binds its buttons:
-- LayoutBtn opens the control layout editor, its scene loaded over the lobby (CompositionSystem in its isolate state
-- unloads that scene at its exit); VibrateBtn switches vibration (GlobalConfigureManager.OPEN_VIBRATION, read by
-- NativeUtility and the match-found pop-up) and keeps it in PlayerPrefs SetVibrate (0 on, 1 off, as the sound
-- switches keep theirs), its text showing the state; MusicBtn and SoundBtn switch the music and the sound effects
-- (AudioManager.PlayBGM(int), SetIsPlayEffect, which keep them in PlayerPrefs SetBackgroundAudio and
-- SetEnvironmentAudio). The gift code button is the C#'s (GiftCodeActivity).
local SettingWindow = {}

local function ShowVibrate(self)
	Game.SetText(self, 'VibrateBtn/Text', import('GlobalConfigureManager').OPEN_VIBRATION and 'Vibration: on' or 'Vibration: off')
end

local function ShowAudio(self)
	local audio = import('AudioManager').Instance
	Game.SetText(self, 'MusicBtn/Text', audio:IsPlayBGM() and 'Music: on' or 'Music: off')
	Game.SetText(self, 'SoundBtn/Text', audio:CanPlaySoundEffect() and 'Sound: on' or 'Sound: off')
end

function SettingWindow:Start()
	local transform = self.gameObject.transform
	self.luaTarget:AddClick(transform:Find('LayoutBtn').gameObject, function()
		import('UnityEngine.SceneManagement.SceneManager').LoadScene(import('CompositionSystem').ButtonCompositionSceneName,
			import('UnityEngine.SceneManagement.LoadSceneMode').Additive)
	end)
	self.luaTarget:AddClick(transform:Find('VibrateBtn').gameObject, function()
		local on = not import('GlobalConfigureManager').OPEN_VIBRATION
		import('GlobalConfigureManager').OPEN_VIBRATION = on
		import('UnityEngine.PlayerPrefs').SetInt('SetVibrate', on and 0 or 1)
		ShowVibrate(self)
	end)
	self.luaTarget:AddClick(transform:Find('MusicBtn').gameObject, function()
		local audio = import('AudioManager').Instance
		audio:PlayBGM(audio:IsPlayBGM() and 1 or 0)
		ShowAudio(self)
	end)
	self.luaTarget:AddClick(transform:Find('SoundBtn').gameObject, function()
		local audio = import('AudioManager').Instance
		audio:SetIsPlayEffect(audio:CanPlaySoundEffect() and 1 or 0)
		ShowAudio(self)
	end)
	ShowVibrate(self)
	ShowAudio(self)
end

return SettingWindow
