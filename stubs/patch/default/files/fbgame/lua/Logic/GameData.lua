-- Logic/GameData.lua: the scripts' shared lobby state that TopMain reads: a friend notice waiting, the phone not
-- bound yet, a customer-service reply waiting, the prerogative (VIP) badge switched on. None is set until the
-- scripts hear of one.
GameData = { IsOpenFriendNotice = false, IsBindYourPhone = false, IsCustomServiceMark = false, IsShowPrerogative = false }
