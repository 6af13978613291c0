/*
 * A serializable record of a file's name, size and checksum, ordered by a culture-independent
 * ordinal comparison of filenames.
 */
using System;
using UnityEngine;


[Serializable]
public struct CheckSumData : IComparable<CheckSumData>
{
    public string filename;
    public int filesize;
    public string checksum1;

    public CheckSumData(string filename, int filesize, string checksum1,
        string checksum2, int version, int patchVersion)
    {
        this.filename = filename;
        this.filesize = filesize;
        this.checksum1 = checksum1;
    }

    public bool IsDeleted
    {
        // An entry counts as deleted only when its size is -1 and its checksum is null or empty.
        get { return filesize == -1 && string.IsNullOrEmpty(checksum1); }
    }

    public int CompareTo(CheckSumData other)
    {
        return string.CompareOrdinal(filename, other.filename);
    }
}
