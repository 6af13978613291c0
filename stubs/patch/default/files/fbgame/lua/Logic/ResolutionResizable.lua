-- Logic/ResolutionResizable.lua: the screen-size adjustments the C# asks of the scripts. The match's loading screen
-- (UILoading) asks its scale: nothing returned leaves it at 1, the size the screens are made for.
ResolutionResizable = {}

function ResolutionResizable.GetLoadingScale()
end
