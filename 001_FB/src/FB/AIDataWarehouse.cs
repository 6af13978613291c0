/*
 * A lazily created singleton that, on first access, loads two XML tables from asset bundles. The
 * first holds AI sequence probabilities per game state and position. The second holds court grid
 * maps keyed by their index. After loading, every non-zero grid cell is turned into a world
 * position and grouped by its cell value into that map's preferencePositions. The lookup methods
 * scan the dictionaries linearly and return the first match, or null. An XML shape that doesn't
 * fit, or a duplicate key, throws out of the constructor, and so out of the first Instance access.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace FB{
    public class AIDataWarehouse
    {
        /// <summary>
        /// Set on the first Instance read and never replaced, so the tables are loaded once per
        /// run.
        /// </summary>
        private static AIDataWarehouse instance = null;

        /// <summary>
        /// Keyed by each AISeqEval element's State attribute. Each list holds one entry per Evals
        /// element, in document order.
        /// </summary>
        private Dictionary<string, List<AISequenceProb>> sequenceMap;
        /// <summary>
        /// Keyed by each CourtMap element's Index attribute. Dictionary.Add throws
        /// ArgumentException if two maps share an index.
        /// </summary>
        private Dictionary<uint, CourtMapInfo> courtMaps;

        public AIDataWarehouse()
        {
            sequenceMap = new Dictionary<string, List<AISequenceProb>>();
            courtMaps = new Dictionary<uint, CourtMapInfo>();
            LoadAISequenceEvaluations();
            LoadCourtMaps();
            // Must run after LoadCourtMaps, because it only converts maps that are already in
            // courtMaps.
            TranslateCourtMapInfo();
        }

        public static AIDataWarehouse Instance
        {
            get
            {
                if (instance == null)
                    instance = new AIDataWarehouse();
                return instance;
            }
        }

        /// <summary>
        /// Maps grid cell [row i, column j] to x = column_space·j + oX and z = oZ − row_space·i,
        /// with y = 0. So x grows with the column and z shrinks with the row. Example: i = 2, j =
        /// 10 gives x = 4.806129 − 7.4531 = −2.646971 and z = 13.92 − 1.02545452 = 12.89454548.
        /// </summary>
        private void TranslateCourtMapInfo()
        {
            //篮球场上每格步进值
            float column_space = 0.4806129f;   //x方向
            float row_space = 0.51272726f; //z方向

            //篮球场逆向偏移量
            float oX = -7.4531f;
            float oZ = 13.92f;

            foreach(KeyValuePair<uint ,CourtMapInfo> pair in courtMaps)
            {
                CourtMapInfo cmap = pair.Value;
                for (int i = 0; i < cmap.rows; i++)
                {
                    for(int j=0;j<cmap.cols;j++)
                    {
                        uint value = cmap.world[i, j];

                        // Cell value 0 marks a cell that is not a preferred spot, so it gets no
                        // position.
                        if (value == 0)
                            continue;

                        Vector3 pos = new Vector3(column_space * j + oX, 0, oZ - row_space * i);

                        // The cell value is the group key. Every cell sharing a value adds to one
                        // list.
                        if (!cmap.preferencePositions.ContainsKey(value))
                        {
                            List<Vector3> positions = new List<Vector3>();
                            cmap.preferencePositions.Add(value, positions);
                        }
                        // Within a group, positions are added in row-major scan order.
                        cmap.preferencePositions[value].Add(pos);
                    }
                }
            }
        }



        /// <summary>
        /// Expects root &gt; AISeqEval[State] &gt; Evals[Position] &gt; children that each carry
        /// AISequence and Value attributes. A child without them makes the Attributes lookup null
        /// and throws. Values parse with the invariant culture's number format. An AISequence name
        /// not listed here is ignored.
        /// </summary>
        private bool LoadAISequenceEvaluations()
        {
            TextAsset xmltext = AssetBundleLoader.LoadTextAsset("assets/fbshare/res/tables/", "aiseqevals.xml");
            XmlDocument xmldoc = XMLParser.loadXml(xmltext);

            XmlNodeList rootNodeList = xmldoc.GetElementsByTagName("root");

            foreach (XmlNode rootNode in rootNodeList)
            {
                XmlNodeList xmlNodeList = rootNode.ChildNodes;
                foreach (XmlNode xn in xmlNodeList)
                {
                    // Children of root that are not named AISeqEval are skipped.
                    if (xn.Name == "AISeqEval")
                    {
                        string key = xn.Attributes["State"].InnerText;
                        XmlNodeList xnList = xn.ChildNodes;
                        List<AISequenceProb> sequenceProbList = new List<AISequenceProb>();

                        foreach (XmlNode gameposition in xnList)
                        {
                            // Only Evals children are read. A sequence not given for a position
                            // keeps its field at 0.
                            if (gameposition.Name == "Evals")
                            {
                                AISequenceProb probDescription = new AISequenceProb();
                                probDescription.gamePosition = gameposition.Attributes["Position"].InnerText;

                                XmlNodeList xnValueList = gameposition.ChildNodes;

                                foreach (XmlNode xnValue in xnValueList)
                                {
                                    // If the same AISequence name appears twice under one Evals,
                                    // the later value overwrites the earlier one.
                                    if (xnValue.Attributes["AISequence"].InnerText == "DoRoaming")
                                    {
                                        probDescription.doWandering = Convert.ToSingle(xnValue.Attributes["Value"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (xnValue.Attributes["AISequence"].InnerText == "DoPosition")
                                    {
                                        probDescription.doPosition = Convert.ToSingle(xnValue.Attributes["Value"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (xnValue.Attributes["AISequence"].InnerText == "DoInsideShot")
                                    {
                                        probDescription.doInsideShot = Convert.ToSingle(xnValue.Attributes["Value"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (xnValue.Attributes["AISequence"].InnerText == "DoMiddleShot")
                                    {
                                        probDescription.doMiddleShot = Convert.ToSingle(xnValue.Attributes["Value"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (xnValue.Attributes["AISequence"].InnerText == "Do3PtsShot")
                                    {
                                        probDescription.do3Ptshot = Convert.ToSingle(xnValue.Attributes["Value"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (xnValue.Attributes["AISequence"].InnerText == "DoPass")
                                    {
                                        probDescription.doPass = Convert.ToSingle(xnValue.Attributes["Value"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (xnValue.Attributes["AISequence"].InnerText == "DoMark")
                                    {
                                        probDescription.doMark = Convert.ToSingle(xnValue.Attributes["Value"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (xnValue.Attributes["AISequence"].InnerText == "DoBlock")
                                    {
                                        probDescription.doBlock = Convert.ToSingle(xnValue.Attributes["Value"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (xnValue.Attributes["AISequence"].InnerText == "DoRebound")
                                    {
                                        probDescription.doRebound = Convert.ToSingle(xnValue.Attributes["Value"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (xnValue.Attributes["AISequence"].InnerText == "DoPickup")
                                    {
                                        probDescription.doPickup = Convert.ToSingle(xnValue.Attributes["Value"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (xnValue.Attributes["AISequence"].InnerText == "DoSteal")
                                    {
                                        probDescription.doSteal = Convert.ToSingle(xnValue.Attributes["Value"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    else if (xnValue.Attributes["AISequence"].InnerText == "DoBallClear")
                                    {
                                        probDescription.doBallClear = Convert.ToSingle(xnValue.Attributes["Value"].InnerText, System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                }

                                sequenceProbList.Add(probDescription);
                            }
                        }

                        // A repeated State value makes Add throw ArgumentException. Nothing here
                        // catches it.
                        sequenceMap.Add(key, sequenceProbList);
                    }
                }
            }

            // Returns true on every path that doesn't throw. The constructor ignores the result.
            return true;
        }
       
        private bool LoadCourtMaps()
        {
            TextAsset xmltext = AssetBundleLoader.LoadTextAsset("assets/fbshare/res/tables/", "courtmaps.xml");
            XmlDocument xmldoc = XMLParser.loadXml(xmltext);

            XmlNodeList rootNodeList = xmldoc.GetElementsByTagName("root");

            foreach (XmlNode rootNode in rootNodeList)
            {
                XmlNodeList xmlNodeList = rootNode.ChildNodes;
                foreach (XmlNode xn in xmlNodeList)
                {
                    if (xn.Name == "CourtMap")
                    {
                        CourtMapInfo cmInfo = new CourtMapInfo();
                        // These conversions use the current culture and throw on a missing
                        // attribute or non-numeric text.
                        cmInfo.index = Convert.ToUInt32(xn.Attributes["Index"].InnerText);
                        cmInfo.type = xn.Attributes["Type"].InnerText;
                        cmInfo.info = xn.Attributes["Info"].InnerText;
                        cmInfo.rows = Convert.ToUInt32(xn.Attributes["RowsCount"].InnerText);
                        cmInfo.cols = Convert.ToUInt32(xn.Attributes["ColumnsCount"].InnerText);

                        // Cells not written below stay 0, so rows or columns missing from the XML
                        // count as empty.
                        cmInfo.world = new uint[cmInfo.rows, cmInfo.cols];

                        XmlNodeList xnList = xn.ChildNodes;
                        // Every child of CourtMap is treated as a row and must carry an Index
                        // attribute below RowsCount, or the array write throws
                        // IndexOutOfRangeException.
                        foreach (XmlNode row in xnList)
                        {
                            uint rowIndex = Convert.ToUInt32(row.Attributes["Index"].InnerText);

                            XmlNodeList xnColList = row.ChildNodes;

                            int colIndex = 0;
                            // Columns are placed by their position in the document, starting at 0,
                            // not by any attribute. More cells than ColumnsCount throws. Fewer
                            // leaves the trailing cells at 0.
                            foreach (XmlNode col in xnColList)
                            {
                                // Convert.ToByte limits each cell to 0–255 even though world holds
                                // uint. A larger value throws OverflowException.
                                byte value = Convert.ToByte(col.InnerText);
                                cmInfo.world[rowIndex,colIndex] = value;
                                colIndex++;
                            }
                        }

                        courtMaps.Add(cmInfo.index, cmInfo);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Matches on info only. If several maps share that info, the first one the dictionary
        /// enumerates is returned. Null means no map matches.
        /// </summary>
        public CourtMapInfo GetCourtMapByGamePosition(Character.GamePosition gamePosition)
        {
            string posInfo = AIControlUtil.ConvertGamePositionToString(gamePosition);

            foreach(KeyValuePair<uint ,CourtMapInfo> pair in courtMaps)
            {
                if (pair.Value.info == posInfo)
                {
                    return pair.Value;
                }
            }

            return null;
        }


        /// <summary>
        /// Both type and info must match exactly, case included. Null when nothing matches.
        /// </summary>
        public CourtMapInfo GetCourtMapByShootInfo(string type, string info)
        {
            foreach (KeyValuePair<uint, CourtMapInfo> pair in courtMaps)
            {
                if (pair.Value.type == type && pair.Value.info == info)
                {
                    return pair.Value;
                }
            }

            return null;
        }

        /// <summary>
        /// Since State keys are unique, at most one list is searched. Within it, the first entry
        /// whose gamePosition equals the argument wins. Null when the state or position is absent.
        /// </summary>
        public AISequenceProb GetAISequenceProb(string gameState, string gamePosition)
        {
            foreach (KeyValuePair<string, List<AISequenceProb>> pair in sequenceMap)
            {
                if (pair.Key == gameState)
                {
                    List<AISequenceProb> list = pair.Value;
                    foreach (AISequenceProb probDes in list)
                    {
                        if (probDes.gamePosition == gamePosition)
                        {
                            return probDes;
                        }
                    }
                }
            }

            return null;
        }
    }
}
