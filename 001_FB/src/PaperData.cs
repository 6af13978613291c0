/*
 * Plain field holder for one paper message; it has no behavior.
 */
using UnityEngine;
using LitJson;


public class PaperData
{
    public int id;
    public int uid;
    public string name;
    public int iconID;
    public string title;
    public string content;
    public int ifread;

}
