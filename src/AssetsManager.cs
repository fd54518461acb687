/*
 * Lazily created singleton. On first Instance access it loads the NameFile table from a Resources
 * text asset into a dictionary keyed by row ID. It then answers queries for the list of IDs and
 * for single rows. An unknown table gives an empty array, and an unknown table or ID gives null,
 * rather than throwing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

class AssetsManager {

    static AssetsManager instance;
    /// <summary>
    /// Outer key is the table and inner key is the row's ID. It is filled only in the constructor.
    /// </summary>
    Dictionary<Tables, Dictionary<int, ATableBase>> tableDict = new Dictionary<Tables, Dictionary<int, ATableBase>>();
    private AssetsManager() {
        tableDict.Add(Tables.NameFile, LoadTable(Tables.NameFile));
    }
    public static AssetsManager Instance {
        get {
            if(instance== null) {
                instance = new AssetsManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Returns a fresh copy of the keys, so callers can change the array without touching the
    /// table.
    /// </summary>
    public int[] GetTableIDs(Tables table) {
        List<int> IDs = new List<int>();
        if (tableDict.ContainsKey(table)) {
            IDs.AddRange(tableDict[table].Keys);
        }
        return IDs.ToArray();
    }

    public ATableBase GetTableItem(Tables table, int ID) {
        ATableBase item = null;
        if (tableDict.ContainsKey(table)) {
            if (tableDict[table].ContainsKey(ID)) {
                item = tableDict[table][ID];
            }
        }
        return item;
    }

    string GetPath(Tables table) {
        switch (table) {
            case Tables.NameFile:
                return "TextAsset/NameFiles";
        }
        return string.Empty;
    }

    Dictionary<int, ATableBase> LoadTable(Tables table) {
        Dictionary<int, ATableBase> dict = new Dictionary<int, ATableBase>();
        // If the asset is missing, textAsset is null and the next line throws, so Instance fails.
        TextAsset textAsset = Resources.Load<TextAsset>(GetPath(table));

        // Splitting on both CR and LF with empty entries removed accepts either line ending and
        // skips blank lines.
        string[] lines = textAsset.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        foreach(var item in lines) {
            // Only lines whose very first character is '#' are skipped. A leading space makes the
            // line a data row.
            if (item.IndexOf("#") == 0) {//#开始的是注释
                continue;
            }
            ATableBase row = LoadConfig(table, item);
            // Null rows are dropped, and for repeated IDs only the first row is kept.
            if(row!=null && !dict.ContainsKey(row.ID)) {
                dict.Add(row.ID, row);
            }
        }
        return dict;
    }

    /// <summary>
    /// Parsing of each line is left to the row type's constructor. Tables without a case yield
    /// null, which LoadTable drops.
    /// </summary>
    ATableBase LoadConfig(Tables table, string config) {
        switch (table) {
            case Tables.NameFile:
                return new NameTable(config);
        }
        return null;
    }
}
