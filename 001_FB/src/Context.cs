/*
 * Builds localized help-window text from the runtime class name and opens a rules popup with it.
 * Each property strips the namespace from the concrete type's full name, appends a fixed suffix
 * and looks that key up in the translation table.
 */
using UnityEngine;
using LuaInterface;
using I2.Loc;

public class Context
{
  private const string title_suffix="_TITLE";
  private const string fitter_suffix="_FITTER";
  private const string content_suffix="_HELP";

  public string str_help_ContextText_key
    {
      get { 
        // GetType returns the runtime subclass, so a subclass named FooContext in any namespace
        // reads the key FooContext_HELP.
        string str_full_name=this.GetType().FullName;
        return LocalizationManager.GetTranslation(str_full_name.Substring(str_full_name.LastIndexOf('.') + 1) + content_suffix); 
      }
    }

  public string str_help_TitleText_key
  {      get 
    {
      string str_full_name = this.GetType().FullName;
      return LocalizationManager.GetTranslation(str_full_name.Substring(str_full_name.LastIndexOf('.') + 1) +title_suffix );
    }
  }

  public string str_help_FitterText_key
  {      get 
    {
      string str_full_name = this.GetType().FullName;
      return LocalizationManager.GetTranslation(str_full_name.Substring(str_full_name.LastIndexOf('.') + 1) +fitter_suffix );
    }
  }

  public void OpenHelp()
  {
    FEPOPWINMgr.ShowPOPWin(new GameRuleContext(str_help_TitleText_key, str_help_FitterText_key, str_help_ContextText_key), null);
  }


}
