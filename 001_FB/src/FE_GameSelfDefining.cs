/*
 * Serializes SelfDefiningData to JSON with Unity's JsonUtility and writes it to a text file under
 * the project data path, replacing any file already there. Awake stores the component as a static
 * instance. Test builds a sample with three players and saves it.
 */
using UnityEngine;
using LitJson;
using System.IO;

public class FE_GameSelfDefining : MonoBehaviour {


    public static FE_GameSelfDefining instance;

	void Awake(){
        instance = this;
    }


    void Test(){

        SelfDefiningData Self = new SelfDefiningData();
        Self.players = new PlayerData[3];
        Self.type = 1;
        Self.str = "Tester";

        for (int i = 0; i < 3; i++)
        {
            Self.players[i] = new PlayerData();
            Self.players[i].id = i + 1;
            Self.players[i].name = "_"+ i +"_";
        }
        SaveJson(Self);
    }


    public void SaveJson(SelfDefiningData self)
    {
        string textBoxValue = JsonUtility.ToJson(self);

        string PathDefault = Application.dataPath+ "/FBLobby/Resources/text/ch_selfdefining.txt";

        // Overwrites the whole file with UTF-8 text.
        File.WriteAllText(PathDefault, textBoxValue, System.Text.Encoding.UTF8);

    }
}

public class SelfDefiningData
{
    public int type ;
    public string str;
    public PlayerData[] players;
}

/// <summary>
/// Marked Serializable so that JsonUtility writes the players array inside SelfDefiningData; the
/// outer object is serialized because it is the value passed to ToJson.
/// </summary>
[System.Serializable]
public class PlayerData
{
    public int id;
    public string name;
    public PlayerData()
    {
        this.name = string.Empty;
        this.id = 0;
    }
}
