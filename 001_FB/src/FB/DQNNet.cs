/*
 * Wraps a native neural-net library so the game AI can load named networks and query them for
 * action values. A single lazily created instance keeps, for each query name, the two byte arrays
 * loaded from asset bundles. InitNet hands those arrays to the native side, Query runs a float
 * input through the net, and RemoveNet drops both the arrays and the native net. Each public
 * method can be replaced or preceded by a Lua function held in its static hook and fix fields.
 */
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using LuaInterface;
namespace FB {
	public class DQNNet {
		public const string dll = "FuxiNetUnity";

		private static DQNNet instance = null;
		public static DQNNet Instance {
			get {
				if (instance == null) {
					instance = new DQNNet();
				}
				return instance;
			}
		}
		
		private byte[] bytes2 = null;

		private static LuaFunction m_Hook_InitNet;
		private static LuaFunction m_Fix_InitNet;
		private static LuaFunction m_Hook_Query;
		private static LuaFunction m_Fix_Query;
		private static LuaFunction m_Hook_RemoveNet;
		private static LuaFunction m_Fix_RemoveNet;

        [DllImport(dll, EntryPoint = "AddNet_test")]
        static extern int AddNet_test (string query_str);
        [DllImport(dll, EntryPoint = "AddNet_mem")]
        static extern int AddNet_mem(string query_str, byte[] path_param, byte[] path_model);
        [DllImport(dll, EntryPoint = "Detect")]
        static extern IntPtr Detect(string query_str, float[] states, int statesNum);
        [DllImport(dll, EntryPoint = "DeleteNet")]
        static extern int DeleteNet(string query_str);
        [DllImport(dll, EntryPoint = "getInputLength")]
        static extern int getInputLength(string query_str);
        [DllImport(dll, EntryPoint = "getOutputLength")]
        static extern int getOutputLength(string query_str);

		/// <summary>
		/// Keyed by the query name as given, while the asset names use its lower-case form; an
		/// entry here marks the net as loaded.
		/// </summary>
		private Dictionary<string, byte[]> BytesP = new Dictionary<string, byte[]>();
		private Dictionary<string, byte[]> BytesM = new Dictionary<string, byte[]>();

		/// <summary>
		/// Returns false when the name is already loaded, without reloading it; otherwise it
		/// returns true only if the native add returns 0. A set hook's first return value replaces
		/// the result.
		/// </summary>
		public bool InitNet(string query_str)
		{
		    if (m_Hook_InitNet != null)
            {
                return Convert.ToBoolean(m_Hook_InitNet.Call(this, query_str)[0]);
            }
            if (m_Fix_InitNet != null)
            {
                m_Fix_InitNet.Call(this, query_str);
                
            }
			if (BytesP.ContainsKey(query_str)) {
				return false;
			}
			// For the name Att, this loads dqn_att.p.bytes and dqn_att.m.bytes from the rlnets
			// folder.
			BytesP[query_str] = AssetBundleLoader.LoadTextAsset("assets/fbshare/res/rlnets/", "dqn_" + query_str.ToLower() + ".p.bytes").bytes;
			BytesM[query_str] = AssetBundleLoader.LoadTextAsset("assets/fbshare/res/rlnets/", "dqn_" + query_str.ToLower() + ".m.bytes").bytes;
			var ret = AddNet_mem (query_str, BytesP[query_str], BytesM[query_str]);
			Debug.Log(query_str + " " + ret.ToString());
			return ret == 0;
		}

		public float[] Query(string query_str, List<float> input, int actionCount) {
            if (m_Hook_Query != null)
            {
                return (float[])m_Hook_Query.Call(this, query_str, input, actionCount)[0];
            }
            if (m_Fix_Query != null)
            {
                m_Fix_Query.Call(this, query_str, input, actionCount);
                
            }
			IntPtr result;
			// A size mismatch is logged; Detect is skipped only when the input is too short.
			if (getInputLength(query_str) != input.Count) {
				Debug.LogError("Input does not match! Should be " + input.Count + " " + query_str + " now " + getInputLength(query_str));
			}
			if (getOutputLength(query_str) != actionCount) {
				Debug.LogError("Output does not match! Should be " + actionCount + " " + query_str + " now " + getOutputLength(query_str));
			}
			// The array starts as zeros, so a skipped or short copy leaves zeros in the unfilled
			// slots; with actionCount 8 and a net output of 6, the last two values stay 0.
			float[] resultArr = new float[actionCount];
			// Longer input is still passed whole: a net expecting 10 values that is given 12 only
			// logs an error, and Detect then gets all 12.
			if (input.Count < getInputLength(query_str)) {
				return resultArr;
			}
			result = Detect(query_str, input.ToArray(), input.Count);
			// Copies at most actionCount floats, bounded by the net's output length, out of the
			// buffer returned by Detect. Nothing is freed here.
			Marshal.Copy(result, resultArr, 0, Math.Min(actionCount, getOutputLength(query_str)));
			return resultArr;
		}

		public void RemoveNet(string query_str) {
            if (m_Hook_RemoveNet != null)
            {
                m_Hook_RemoveNet.Call(this, query_str);
                return ;
            }
            if (m_Fix_RemoveNet != null)
            {
                m_Fix_RemoveNet.Call(this, query_str);
                
            }
			// Removing a name that is not present leaves the dictionaries unchanged, but the
			// native delete is still called.
			BytesP.Remove(query_str);
			BytesM.Remove(query_str);
			DeleteNet(query_str);
		}
	}
}
