/*
 * Serializable asset holding package metadata and a list of checksum entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class CResourceCheckSumData : ScriptableObject
{
    [SerializeField]
    public PackageMetaInfo packageMetaInfo;
    [SerializeField]
    public List<CheckSumData> GlobalData = new List<CheckSumData>();
}
