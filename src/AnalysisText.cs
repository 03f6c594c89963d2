/*
 * Turns a final test score into a result card for one of three test kinds. Each method walks its
 * score bands from lowest to highest, picks a random or fixed index into that kind's analysis text
 * table, and chooses the left and right big-text image paths and a level string. The chosen table
 * entry is split on ':' and its first three parts are returned ahead of the image paths and the
 * level.
 */
using UnityEngine;

public class AnalysisText
{

    // 結果圖片

    string[] pathL = new string[7] { 
        "BigText/bigText_L1",
        "BigText/bigText_L2",
        "BigText/bigText_L3",
        "BigText/bigText_L4",
        "BigText/bigText_L5", 
        "BigText/bigText_L6", 
        "BigText/bigText_L7" 
    };
    /// <summary>
    /// Right-half counterparts of pathL; every band reads the same slot from both arrays so the two
    /// halves stay paired.
    /// </summary>
    string[] pathR = new string[7] {
        "BigText/bigText_R1", 
        "BigText/bigText_R2", 
        "BigText/bigText_R3", 
        "BigText/bigText_R4", 
        "BigText/bigText_R5", 
        "BigText/bigText_R6", 
        "BigText/bigText_R8"
    };

    #region Daily Test
    /// <summary>
    /// Returns six strings: slots 0 to 2 are the parts of the chosen text entry, 3 and 4 the left
    /// and right image paths, and 5 the level. Random.Range with ints excludes its upper bound, so
    /// a score of 65 draws an index from 8 to 13 and gets image slot 3 and level 4.
    /// </summary>
    internal string[] GetDailyAnalysis(int score)
    {
        string[] info = new string[6];
        int index = 0;
        //結果呈現
        info[5] = "7"; //阿宅級別 7
        if (score < 40)
        {
            index = UnityEngine.Random.Range(20, 22);
            info[3] = pathL[6];
            info[4] = pathR[6];
        }
        else if (score >= 40 && score < 50)
        {
            index = UnityEngine.Random.Range(18, 20);
            info[3] = pathL[6];
            info[4] = pathR[6];
        }
        else if (score >= 50 && score < 60)
        {
            index = UnityEngine.Random.Range(14, 18);
            info[3] = pathL[4];
            info[4] = pathR[4];
            info[5] = "5"; //阿宅級別 5
        }
        else if (score >= 60 && score < 70)
        {
            index = UnityEngine.Random.Range(8, 14);
            info[3] = pathL[3];
            info[4] = pathR[3];
            info[5] = "4"; //阿宅級別 4
        }
        else if (score >= 70 && score<90)
        {
            index = UnityEngine.Random.Range(3, 8);
            info[3] = pathL[2];
            info[4] = pathR[2];
            info[5] = "3"; //阿宅級別 3
        }
        else if (score >= 90 && score < 99)
        {
            index = UnityEngine.Random.Range(1, 3);
            info[3] = pathL[1];
            info[4] = pathR[1];
            info[5] = "2"; //阿宅級別 2
        }
        else if (score >= 99)
        {
            // A score of 99 or more always gets the single top entry, with no random choice.
            index = 0;
            info[3] = pathL[0];
            info[4] = pathR[0];
            info[5] = "1"; //阿宅級別 1
        }

        DailyAnalysisText tests = new DailyAnalysisText();
        // The entry must hold at least three ':'-separated parts, since slots 0 to 2 are read
        // unconditionally.
        string[] result = tests.analysis[index].Split(':');
        info[0] = result[0];
        info[1] = result[1];
        info[2] = result[2];
        return info;

    }
    #endregion

    #region Life Test
    /// <summary>
    /// Same contract as GetDailyAnalysis, with its own table and bands; the 40 to 59 band here uses
    /// image slot 5 and level 6.
    /// </summary>
    internal string[] GetLifeAnalysis(int score)
    {
        string[] info = new string[6];
        int index = 0;
        //結果呈現
        info[5] = "7"; //阿宅級別 7
        if (score < 40)
        {
            index = UnityEngine.Random.Range(10, 12);
            info[3] = pathL[6];
            info[4] = pathR[6];
            info[5] = "7";
        }
        else if (score >= 40 && score < 60)
        {
            index = UnityEngine.Random.Range(8, 10);
            info[3] = pathL[5];
            info[4] = pathR[5];
            info[5] = "6"; //阿宅級別 6
        }
        else if (score >= 60 && score < 70)
        {
            index = UnityEngine.Random.Range(6, 8);
            info[3] = pathL[3];
            info[4] = pathR[3];
            info[5] = "4"; //阿宅級別 4
        }
        else if (score >= 70 && score < 90)
        {
            index = UnityEngine.Random.Range(3, 6);
            info[3] = pathL[2];
            info[4] = pathR[2];
            info[5] = "3"; //阿宅級別 3
        }
        else if (score >= 90 && score < 99)
        {
            index = UnityEngine.Random.Range(1, 3);
            info[3] = pathL[1];
            info[4] = pathR[1];
            info[5] = "2"; //阿宅級別 2
        }
        else if (score >= 99)
        {
            index = 0;
            info[3] = pathL[0];
            info[4] = pathR[0];
            info[5] = "1"; //阿宅級別 1
        }
        LifeAnalysisText tests = new LifeAnalysisText();

        string[] result = tests.analysis[index].Split(':');
        info[0] = result[0];
        info[1] = result[1];
        info[2] = result[2];
        return info;
    }
    #endregion

    #region Genealogy Test
    /// <summary>
    /// Same contract as the other two methods; the lowest band and the 60 to 69 band use a fixed
    /// index instead of a random one.
    /// </summary>
    internal string[] GetGenealogyAnalysis(int score)
    {
        string[] info = new string[6];
        int index = 0;
        //結果呈現
        info[5] = "6"; //阿宅級別 6
        if (score < 40)
        {
            index = 10;
            info[3] = pathL[5];
            info[4] = pathR[5];
        }
        else if (score >= 40 && score < 50)
        {
            index = UnityEngine.Random.Range(8, 10);
            info[3] = pathL[5];
            info[4] = pathR[5];
        }
        else if (score >= 50 && score < 60)
        {
            index = UnityEngine.Random.Range(6, 8);
            info[3] = pathL[4];
            info[4] = pathR[4];
            info[5] = "5"; //阿宅級別 5
        }
        else if (score >= 60 && score < 70)
        {
            index = 5;
            info[3] = pathL[3];
            info[4] = pathR[3];
            info[5] = "4"; //阿宅級別 4
        }
        else if (score >= 70 && score < 90)
        {
            index = UnityEngine.Random.Range(3, 5);
            info[3] = pathL[3];
            info[4] = pathR[3];
            info[5] = "4"; //阿宅級別 4
        }
        else if (score >= 90)
        {
            // At 90 and above the index decides the tier: 0 gives the first images and level 1,
            // while 1 or 2 give the second images and level 2.
            index = UnityEngine.Random.Range(0, 3);
            info[3] = pathL[index == 0 ? 0 : 1];
            info[4] = pathR[index == 0 ? 0 : 1];
            info[5] = index == 0 ? "1" : "2"; //index==0阿宅級別 1 || index!=0阿宅級別 2
        }

        GenealogyAnalysisText tests = new GenealogyAnalysisText();

        string[] result = tests.analysis[index].Split(':');
        info[0] = result[0];
        info[1] = result[1];
        info[2] = result[2];
        return info;
    }
    #endregion
}
