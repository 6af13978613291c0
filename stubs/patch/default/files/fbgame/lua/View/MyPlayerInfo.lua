-- View/MyPlayerInfo.lua: a hero's story and the players' reviews (MyPlayerInfo). Open(charid) shows the story
-- (HeroStory<id>) and asks the server for the reviews (GetEvaluationInfo: {"list":[{"id","name","content","praise"}]});
-- a tap on a review praises it (PraiseEvaluation), Send sends the text of ReviewInput as a review (SendEvaluation).
local MyPlayerInfo = {}

local function ShowReviews(self, text)
	local detail = Json.detail(text)
	if detail == nil then return end
	local http = import('HttpModule').instance
	for i, r in ipairs(detail.list or {}) do
		local item = 'Reviews/Review' .. i
		Game.SetText(self, item .. '/Name', string.format('%s: %s (%d)', r.name, r.content, math.tointeger(r.praise)))
		self.luaTarget:RegisterClick(self.gameObject.transform:Find(item).gameObject, function()
			http:CommonAccess('PraiseEvaluation', math.tointeger(r.id), nil, function() self:Refresh() end)
		end)
	end
end

function MyPlayerInfo:Refresh()
	import('HttpModule').instance:CommonAccess('GetEvaluationInfo', self.charid, nil, function(text) ShowReviews(self, text) end)
end

function MyPlayerInfo:Open(charid, characterView)
	local info = Game.Panel(self, 'MyPlayerInfo')
	self.charid = math.tointeger(charid)
	info.backgroundLabel.text = import('I2.Loc.LocalizationManager').GetTranslation('HeroStory' .. self.charid)
	self:Refresh()
	local input = self.gameObject.transform:Find('ReviewInput').gameObject:GetComponent(import('UnityEngine.UI.InputField'))
	self.luaTarget:RegisterClick(self.gameObject.transform:Find('Send').gameObject, function()
		import('HttpModule').instance:CommonAccess('SendEvaluation', self.charid .. '|' .. input.text, nil, function()
			input.text = ''
			self:Refresh()
		end)
	end)
end

return MyPlayerInfo
