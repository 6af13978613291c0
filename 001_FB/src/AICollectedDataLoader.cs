/*
 * Reads a gzip-compressed binary match recording and rebuilds it as a JSON string. Load reads the
 * header, both team rosters, a character ID list and a frame count, then calls ReadFrameData once
 * per frame. ReadFrameData in turn calls ReadCharacterFrameData once per character. All three read
 * from one shared BinaryReader, so the order of reads in each method is the file layout, and any
 * change must match the data that was written. Each method can be replaced or preceded by a Lua
 * function held in its static hook and fix fields.
 */
using System;
using LitJson;
using ICSharpCode.SharpZipLib.GZip;
using System.IO;
using LuaInterface;

public static class AICollectedDataLoader
{
    /// <summary>
    /// Returns null when the file is absent. A truncated stream makes BinaryReader throw
    /// EndOfStreamException instead of returning partial JSON.
    /// </summary>
    public static string Load(string fileName)
    {
        // A set hook replaces the whole load, and its first return value, converted to a string,
        // is the result. A set fix function is only called, and loading then goes on as normal.
        if (m_Hook_Load != null)
        {
            return Convert.ToString(m_Hook_Load.Call(fileName)[0]);
        }
        if (m_Fix_Load != null)
        {
            m_Fix_Load.Call(fileName);
            
        }
        if (!File.Exists(fileName))
        {
            return null;
        }
        JsonData gameData = new JsonData();
        gameData.SetJsonType(JsonType.Object);
        // Values are little-endian, as BinaryReader defines them: an Int16 version, an Int32 user
        // UID, then one byte for team size, so a team holds 0 to 255 characters.
        using (GZipInputStream gzi = new GZipInputStream(new FileStream(fileName, FileMode.Open)))
        {
            using (BinaryReader reader = new BinaryReader(gzi))
            {
                gameData["version"] = reader.ReadInt16();
                gameData["userUID"] = reader.ReadInt32();

                int teamSize = reader.ReadByte();
                gameData["teamSize"] = teamSize;

                var homeTeamData = new JsonData();
                homeTeamData.SetJsonType(JsonType.Array);
                // Each team entry is two Int32 values, 8 bytes, so with teamSize 3 the two rosters
                // take 48 bytes.
                for (int i = 0; i < teamSize; i++)
                {
                    var charData = new JsonData();
                    charData.SetJsonType(JsonType.Object);
                    charData["charID"] = reader.ReadInt32();
                    charData["characterID"] = reader.ReadInt32();
                    homeTeamData.Add(charData);
                }
                gameData["homeTeam"] = homeTeamData;

                var awayTeamData = new JsonData();
                awayTeamData.SetJsonType(JsonType.Array);
                for (int i = 0; i < teamSize; i++)
                {
                    var charData = new JsonData();
                    charData["charID"] = reader.ReadInt32();
                    charData["characterID"] = reader.ReadInt32();
                    awayTeamData.Add(charData);
                }
                gameData["awayTeam"] = awayTeamData;

                var charIDData = new JsonData();
                charIDData.SetJsonType(JsonType.Array);
                // This list covers both teams together: teamSize 3 gives 6 IDs here, and 6
                // character records in every frame below.
                for (int i = 0; i < teamSize * 2; i++)
                {
                    charIDData.Add(new JsonData(reader.ReadInt32()));
                }
                gameData["charIDList"] = charIDData;

                // A frameCount of zero, or a negative one, skips the loop and leaves an empty
                // frames array.
                int frameCount = reader.ReadInt32();
                gameData["frameCount"] = frameCount;
                var frameData = new JsonData();
                frameData.SetJsonType(JsonType.Array);
                for (int i = 0; i < frameCount; i++)
                {
                    frameData.Add(ReadFrameData(reader, teamSize * 2));
                }
                gameData["frames"] = frameData;
            }
        }

        return gameData.ToJson();
   }

    /// <summary>
    /// Indexed by the state byte of each sent frame, so that byte must be 0 to 4; any other value
    /// throws IndexOutOfRangeException.
    /// </summary>
    private static readonly string[] StateNames = new string[]
    {
        "Attack",
        "Defense",
        "FreeBall",
        "BallClear",
        "Assist"
    };

    private static LuaFunction m_Hook_Load = null;
    private static LuaFunction m_Fix_Load = null;
    private static LuaFunction m_Hook_ReadFrameData = null;
    private static LuaFunction m_Fix_ReadFrameData = null;
    private static LuaFunction m_Hook_ReadCharacterFrameData = null;
    private static LuaFunction m_Fix_ReadCharacterFrameData = null;

    /// <summary>
    /// characterCount is the size of both teams combined, as passed from Load.
    /// </summary>
    private static JsonData ReadFrameData(BinaryReader reader, int characterCount)
    {
        if (m_Hook_ReadFrameData != null)
        {
            return m_Hook_ReadFrameData.Call(reader, characterCount)[0] as JsonData;
        }
        if (m_Fix_ReadFrameData != null)
        {
            m_Fix_ReadFrameData.Call(reader, characterCount);
            
        }
        JsonData data = new JsonData();
        data.SetJsonType(JsonType.Object);

        // Every frame starts with 16 bytes: five key booleans, two direction floats, a UInt16
        // behaviour ID and the shouldSend flag.
        var keyData = new JsonData();
        keyData.SetJsonType(JsonType.Array);
        for (int i = 0; i < 5; i++)
        {
            keyData.Add(reader.ReadBoolean());
        }
        data["nowKey"] = keyData;

        var directionData = new JsonData();
        directionData["x"] = reader.ReadSingle();
        directionData["y"] = reader.ReadSingle();
        data["nowDirection"] = directionData;

        data["charBehavID"] = reader.ReadUInt16();
        bool shouldSend = reader.ReadBoolean();
        data["shouldSend"] = shouldSend;
        // A frame with shouldSend false ends after those 16 bytes, and its JSON lacks every key
        // below; the next frame begins straight after.
        if (!shouldSend)
        {
            return data;
        }

        data["stateName"] = StateNames[reader.ReadByte()];
        data["attackRemainTime"] = reader.ReadSingle();
        data["localTime"] = reader.ReadSingle();
        data["gameBehaviourID"] = reader.ReadByte();
        data["attackTeam"] = reader.ReadByte();

        // The score count is a UInt16, so 0 to 65535 entries of two bytes each follow.
        int scoreCount = reader.ReadUInt16();
        data["scoreCount"] = scoreCount;
        var scoreData = new JsonData();
        scoreData.SetJsonType(JsonType.Array);
        for (int i = 0; i < scoreCount; i++)
        {
            scoreData.Add((int)reader.ReadUInt16());
        }
        data["scores"] = scoreData;

        var characterFrameData = new JsonData();
        characterFrameData.SetJsonType(JsonType.Array);
        for (int i = 0; i < characterCount; i++)
        {
            characterFrameData.Add(ReadCharacterFrameData(reader));
        }
        data["characterData"] = characterFrameData;

        // The ball record closes the frame: three floats and a behaviour byte, 13 bytes in all.
        var ballData = new JsonData();
        ballData["x"] = reader.ReadSingle();
        ballData["y"] = reader.ReadSingle();
        ballData["z"] = reader.ReadSingle();
        ballData["behaviour"] = reader.ReadByte();
        data["ball"] = ballData;

        return data;
    }

    /// <summary>
    /// Each character record is a fixed 39 bytes: seven floats (28 bytes), nine booleans (9 bytes)
    /// and one UInt16 behaviour (2 bytes), read in exactly this order. A set hook's result replaces
    /// the record.
    /// </summary>
    private static JsonData ReadCharacterFrameData(BinaryReader reader)
    {
        if (m_Hook_ReadCharacterFrameData != null)
        {
            return m_Hook_ReadCharacterFrameData.Call(reader)[0] as JsonData;
        }
        if (m_Fix_ReadCharacterFrameData != null)
        {
            m_Fix_ReadCharacterFrameData.Call(reader);
            
        }
        JsonData data = new JsonData();
        data.SetJsonType(JsonType.Object);

        var positionData = new JsonData();
        positionData["x"] = reader.ReadSingle();
        positionData["y"] = reader.ReadSingle();
        positionData["z"] = reader.ReadSingle();
        data["position"] = positionData;
        data["yaw"] = reader.ReadSingle();

        data["feverValue"] = reader.ReadSingle();
        data["feverCanConsume"] = reader.ReadBoolean();

        data["rimCharacterYZeroDistance"] = reader.ReadSingle();

        data["isKeepAndDribble"] = reader.ReadBoolean();

        data["driveInCoolTime"] = reader.ReadBoolean();
        data["canFever"] = reader.ReadBoolean();
        data["behaviour"] = reader.ReadUInt16();
        data["shootPercent"] = reader.ReadSingle();
        data["giveMeTheBall"] = reader.ReadBoolean();
        data["canThreePoint"] = reader.ReadBoolean();
        data["canStealNotMovingForward"] = reader.ReadBoolean();
        data["canStealMovingForward"] = reader.ReadBoolean();
        data["ownBall"] = reader.ReadBoolean();
        return data;
    }
}
