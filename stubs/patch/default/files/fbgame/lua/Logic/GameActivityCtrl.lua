-- Logic/GameActivityCtrl.lua: the activity flags the lobby's C# reads (FEGameMainUIStart: a flag must be a boolean):
-- the first charge paid and its reward taken (the lobby's first-charge button shows until both), every login bonus
-- day taken, and whether every activity pop-up is off. The first-charge and login-bonus pop-ups set them from the server.
GameActivityCtrl = { ifFirstPay = false, ifReceivedFirstReward = false, ifProfitLoginAll = false, CheckIfAllNotShow = false }
