-- Logic/UserHeadFrameCtrl.lua: the player's head frames. GetUserHeadFrame (the profile card's change-frame button,
-- MyUserInfo.OnClickChangeHeadFrame) asks the server for the frames held (GetUserHeadFrameInfo: {"frame",
-- "frame_list":[{"id"}]}), keeps them in UserHeadFrameDataHandler.myHeadFrameList and opens the frame window
-- (UserHeadFrameContext, View/UserHeadFrameWin.lua). ChangeHeadFrame(frame, done) wears a frame held (ChangeHeadFrame:
-- {"frame"}), keeps it in UsersDataManager.headFrame and tells the profile card (UserFrameChange), then calls done.
UserHeadFrameCtrl = {}

function UserHeadFrameCtrl.GetUserHeadFrame()
	import('HttpModule').instance:CommonAccess('GetUserHeadFrameInfo', nil, nil, function(text)
		import('UserHeadFrameDataHandler').ParseAllHeadFrameInfo(text)
		import('UIContextMgr').Push(import('UserHeadFrameContext')(), nil, nil)
	end)
end

function UserHeadFrameCtrl.ChangeHeadFrame(frame, done)
	import('HttpModule').instance:CommonAccess('ChangeHeadFrame', frame, nil, function(text)
		import('UserHeadFrameDataHandler').ParseUseHeadFrameInfo(text)
		import('AppFacade').Instance:SendMessageCommand('UserFrameChange', import('UsersDataManager').instance.headFrame)
		if done then done() end
	end)
end
