/*
 * Loads the AI tuning data on Awake and serves it to the AI at run time. XML core-data assets are
 * deserialized into a table keyed by asset name. A CSV of per-character attributes then builds one
 * entry per character id, each initialized from the entry named aiCoreDataDefault and then given
 * that row's probabilities, so the XML must load first. A second CSV maps goal types to lists of
 * sub-goal types. Later game-state changes are forwarded to the AI components of every character.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace FB
{
	public class AIManager : Singleton<AIManager>
	{
		/// <summary>
		/// Keyed by the text asset's name; a second asset with the same name makes Add throw during
		/// loading.
		/// </summary>
		Dictionary <string, AICoreData> aiCoreDatas = new Dictionary<string, AICoreData>();
		/// <summary>
		/// Keyed by the id in column 0 of the attribute CSV; holds key 0 once ParseAIAttribute has
		/// finished.
		/// </summary>
		Dictionary <int, AICoreData>	aiCharacterCoreDatas = new Dictionary<int, AICoreData>();
		Dictionary <System.Type, List<System.Type>> aiSubGoals = new Dictionary<System.Type, List<System.Type>>();
		
		void Awake()
		{
			AIPath.LoadAIPath();

			LoadAICoreData();
		}

		void LoadAICoreData()
		{
			
			var aiCoreDataAssets = AssetBundleLoader.LoadAllAsset<TextAsset>("assets/fbgame/res/aicoredatas");
			foreach(TextAsset text in aiCoreDataAssets)
			{
				MemoryStream stream = new MemoryStream(text.bytes);
				XmlSerializer serialize = new XmlSerializer(typeof(AICoreData));
				XmlReaderSettings settings = new XmlReaderSettings();
				// With no resolver, DTDs or entities the XML refers to are not fetched while
				// deserializing.
				settings.XmlResolver = null;
				AICoreData coreData = (AICoreData)serialize.Deserialize(XmlReader.Create(stream, settings));
				aiCoreDatas.Add(text.name, coreData);
				stream.Close();
			}

			TextAsset csvAiAttribute = AssetBundleLoader.LoadTextAsset("assets/fbshare/res/tables/", "aiattribute.csv");
			MemoryStream streamCSV = new MemoryStream(csvAiAttribute.bytes);
			streamCSV.Seek(0, SeekOrigin.Begin);
			using(CsvFile.CsvFileReader reader = new CsvFile.CsvFileReader(streamCSV, CsvFile.EmptyLineBehavior.NoColumns))
			{
				// Throws KeyNotFoundException unless an XML asset named aiCoreDataDefault was
				// loaded above.
				ParseAIAttribute(reader, aiCoreDatas["aiCoreDataDefault"]);
			}
			streamCSV.Close();
			
			TextAsset csvAiSubgoalConfig = AssetBundleLoader.LoadTextAsset("assets/fbshare/res/tables/", "aisubgoalconfig.csv");
			MemoryStream streamCSV1 = new MemoryStream(csvAiSubgoalConfig.bytes);
			streamCSV1.Seek(0, SeekOrigin.Begin);
			using(CsvFile.CsvFileReader reader = new CsvFile.CsvFileReader(streamCSV1, CsvFile.EmptyLineBehavior.NoColumns))
			{
				ParseAISubGoalConfig(reader);
			}
			streamCSV1.Close();
		}

		public void ParseAIAttribute(CsvFile.CsvFileReader reader, AICoreData defaultCoreData)
		{
			aiCharacterCoreDatas.Clear();
			List<string> rows = new List<string>();
			reader.ReadRow(rows); // header
			
			while(reader.ReadRow(rows))
			{
				// A non-numeric id parses to 0 and so lands on the fallback entry.
				int charId = string2int(rows[0]);
				// On a duplicate id the first entry is kept and not reinitialized, so the later
				// row's values overwrite its probabilities.
				if(aiCharacterCoreDatas.ContainsKey(charId))
				{
					Debug.LogWarning("AIAttribute character(" + charId + ") duplicate!");
				}
				else
				{
					aiCharacterCoreDatas[charId] = new AICoreData();
					aiCharacterCoreDatas[charId].Clone(defaultCoreData);
				}
				
				// Columns 1 to 26, except 9, each set the prob of one fixed slot of
				// aiEvaluatorDesc; a row with fewer than 27 fields, or fewer than 31 slots, makes
				// the indexing throw. Unparsable cells become 0f.
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 15].prob = string2float(rows[1]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 22].prob = string2float(rows[2]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 18].prob = string2float(rows[3]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[  0].prob = string2float(rows[4]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[  8].prob = string2float(rows[5]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 19].prob = string2float(rows[6]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 25].prob = string2float(rows[7]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 20].prob = string2float(rows[8]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[  9].prob = string2float(rows[10]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 11].prob = string2float(rows[11]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 16].prob = string2float(rows[12]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 23].prob = string2float(rows[13]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 26].prob = string2float(rows[14]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[  5].prob = string2float(rows[15]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[  4].prob = string2float(rows[16]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 12].prob = string2float(rows[17]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 21].prob = string2float(rows[18]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 13].prob = string2float(rows[19]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[  3].prob = string2float(rows[20]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 24].prob = string2float(rows[21]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[  2].prob = string2float(rows[22]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 30].prob = string2float(rows[23]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[  7].prob = string2float(rows[24]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[ 14].prob = string2float(rows[25]);
				aiCharacterCoreDatas[charId].aiEvaluatorDesc[  6].prob = string2float(rows[26]);
			}

			// Entry 0 is the fallback that GetAICoreData returns for unknown ids, so it is created
			// from the default when the CSV lacks it.
			if(!aiCharacterCoreDatas.ContainsKey(0))
			{
				aiCharacterCoreDatas[0] = new AICoreData();
				aiCharacterCoreDatas[0].Clone(defaultCoreData);
			}
		}

		/// <summary>
		/// The config is a series of blocks: a goal row with a type name in column 0 and a count N
		/// in column 1, then N rows whose column 1 names a sub-goal type. A row "AIStateBall,2"
		/// followed by two rows gives AIStateBall a list of the two types they name.
		/// </summary>
		public void ParseAISubGoalConfig(CsvFile.CsvFileReader reader)
		{
			aiSubGoals.Clear();
			List<string> rows = new List<string>();
			reader.ReadRow(rows); // header

			while(reader.ReadRow(rows))
			{
				// A blank goal name ends parsing; later rows are ignored.
				if(rows[0].Length == 0)
					break;

				// A name without an assembly qualifier is looked up only in the calling assembly
				// and the core library.
				System.Type type = System.Type.GetType("FB." + rows[0]);
				if(type == null)
				{
					Debug.LogWarning("AISubGoalConfig goal (" + rows[0] + ") not found!");
					// The unknown goal's N sub-goal rows are read and discarded, so the next
					// iteration starts on the following goal row.
					var skipCount = string2int(rows[1]);
					for(int i = 0; i < skipCount; ++i)
						reader.ReadRow(rows);
					continue;
				}
				// A repeated goal keeps its list and appends the new sub-goals to it.
				if(aiSubGoals.ContainsKey(type))
				{
					Debug.LogWarning("AISubGoalConfig goal (" + type + ") duplicate!");
				}
				else
				{
					aiSubGoals[type] = new List<System.Type>();
				}

				var subIteration = string2int(rows[1]);
				for(int i = 0; i < subIteration; ++i)
				{
					reader.ReadRow(rows);
					aiSubGoals[type].Add(System.Type.GetType("FB." + rows[1]));
				}
			}
		}
		
		public static int string2int(string str)
		{
			// TryParse leaves value at 0 on failure, so "", "12a" or an out-of-range number all
			// return 0.
			int value = 0;
			if(!int.TryParse(str, out value))
			{
			}
			return value;
		}

		/// <summary>
		/// Parsing uses the invariant culture, so '.' is the decimal separator on every device, and any failure yields 0f.
		/// </summary>
		public static float string2float(string str)
		{
			float value = 0f;
			if(!float.TryParse(str, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out value))
			{
			}
			return value;
		}

		public AICoreData GetAICoreData(Character.GamePosition gamePosition, int difficulty)
		{	
			if(aiCoreDatas.Count == 0)
			{
			}

			// Returns the aiCoreDataDefault entry when present; otherwise the value enumerated
			// last, or null for an empty table.
			AICoreData coreData = null;
			foreach(var it in aiCoreDatas)
			{
				coreData = it.Value;
				if(it.Key == "aiCoreDataDefault")
				{
					return it.Value;
				}
			}

			return coreData;
		}

		public AICoreData GetAICoreData(int charId, int difficulty)
		{	
			if(aiCharacterCoreDatas.Count == 0)
			{
			}

			// Unknown ids fall back to entry 0; before ParseAIAttribute has run that entry is
			// missing and the indexer throws.
			if(aiCharacterCoreDatas.ContainsKey(charId))
			{
				return aiCharacterCoreDatas[charId];
			}

			return aiCharacterCoreDatas[0];
		}

		public List<System.Type> GetAISubGoal(System.Type goal)
		{
			if(aiSubGoals.ContainsKey(goal))
			{
				return aiSubGoals[goal];
			}
			// Null means the goal has no configured sub-goals, so callers must check for it.
			return null;
		}
		
		// events
		public void OnCharacterStateChanged(Character character, CharacterBehaviour.ID prevBehav)
		{
		}

		public void OnGameStateChanged(GameState state)
		{
			// No AI is notified while the game is in the Null, MatchWaiting or Opening behaviour.
			if (state.behaviour == GameBehaviour.ID.Null || 
			    state.behaviour == GameBehaviour.ID.MatchWaiting ||
			    state.behaviour == GameBehaviour.ID.Opening)
			    return;

			var allCharacters = Character.GetAll();
			foreach (var character in allCharacters)
			{
				var aiControl = character.GetComponent<AIControl>();
				if (aiControl)
				{
					aiControl.OnGameBehaviourChanged (state.behaviour);
				}

				var btCharacter = character.GetComponent<BTCharacter>();
				if(btCharacter)
				{
					btCharacter.OnGameBehaviourChanged(state.behaviour);
				}
			}
		}
	}
}
