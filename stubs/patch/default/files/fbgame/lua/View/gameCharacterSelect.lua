-- View/gameCharacterSelect.lua: the character select scene (FBGame_Main.EnterBuyPlayer), whose screen is its C#
-- (FBGame_CharacterManager); the table holds the scene's back.
local M = {}
M.ReturnMain = SceneUI.ReturnMain

return M
