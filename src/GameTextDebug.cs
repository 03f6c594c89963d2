/*
 * Checks the question, answer and analysis data at startup and writes the results to the console.
 * It loads the textures in QuesTextures, keeps each number parsed from names such as PicN, and
 * tracks the highest one. It compares the texture count and both text array lengths with an
 * expected 100. It then checks the field layout of every line. Problems are logged with the faulty
 * separators or fields marked in red rich text, and the data itself is not changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameTextDebug : MonoBehaviour {

    void Start()
    {
        Debug.Log("***** 開始解析遊戲資料 *****");
        int questionsNumber = 100;
        Debug.Log("題庫總數量: " + questionsNumber);
        
        Object[] picturesQuestion = Resources.LoadAll( "QuesTextures");
        int picturesQuestionNumber = picturesQuestion.Length;
        int endPicsNume = 0;
        HashSet<int> picNumbers = new HashSet<int>();
        foreach( Object q in picturesQuestion)
        {
            string textureName = q.name.Replace("Pic", string.Empty);
            // int.Parse throws when a name without "Pic" is not an integer, which stops the
            // remaining checks.
            int pickName = int.Parse(textureName);
            picNumbers.Add(pickName);
            if (pickName > endPicsNume)
            {
                endPicsNume = pickName;
            }
        }
        string show = string.Empty;
        if (questionsNumber == picturesQuestionNumber)
        {
            Debug.Log("圖庫圖片數量: " +  picturesQuestionNumber + " - 符合");
        }
        else
        {
            Debug.Log("圖庫圖片數量: " + picturesQuestionNumber + " - <color=red>不符合</color>");
        }
        // If this highest number is larger than the count, some numbers in between have no
        // texture.
        Debug.Log("圖庫圖片尾數: Pic" + endPicsNume);

        QuestionAnswerText qaText = new QuestionAnswerText();
        if (questionsNumber == qaText.questions.Length)
        {
            Debug.Log("題庫文本數量: " + qaText.questions.Length + " - 符合");
        }
        else
        {
            Debug.Log("題庫文本數量: " + qaText.questions.Length + " - <color=red>不符合</color>");
        }
        if (questionsNumber == qaText.answards.Length)
        {
            Debug.Log("答案文本數量: " + qaText.answards.Length + " - 符合");
        }
        else
        {
            Debug.Log("答案文本數量: " + qaText.answards.Length + " - <color=red>不符合</color>");
        }
        // Only the lines that both text arrays hold are checked; a short count is logged above.
        for (int i = 0; i < questionsNumber && i < qaText.questions.Length && i < qaText.answards.Length; i++)
        {
            string lineQues = qaText.questions[i];
            // A question line needs four ':' fields. A mismatch is logged, and missing fields are
            // read as empty so that the later checks still run and report them.
            string[] qus = lineQues.Split(':');
            if (qus.Length != 4)
            {
                // 文本內容行文本行.
                show = string.Format("題目文本格式不符合\r\n ID: {0}\r\n {1}", i, lineQues.Replace(":", "<color=red>:</color>"));
                Debug.Log(show);
                // Appending three separators guarantees at least four parts; for example "5:a-b-c"
                // becomes "5", "a-b-c", "", "", "".
                qus = (lineQues + ":::").Split(':');
            }
            // An id that does not parse becomes -1, which never matches a loop index, so the line
            // is reported.
            int Qid = int.TryParse(qus[0], out int parsedId) ? parsedId : -1;
            if(Qid != i)
            {
                // 文本編號不相等
                show = string.Format("題目文本格式不符合\r\n ID: {0}\r\n {1}", i, "<color=red>" + qus[0] + "</color>" + qus[1] + qus[2] + qus[3]);
                Debug.Log(show);
            }
            // The question text must hold exactly two '-' separators, giving three parts.
            string[] questionStrings = qus[1].Split('-');
            if (questionStrings.Length != 3)
            {
                // 題目內容格式錯誤
                show = string.Format("題目文本格式不符合\r\n ID: {0}\r\n {1}", i, qus[0] + qus[1].Replace("-","<color=red>-</color>")+ qus[2] + qus[3]);
                Debug.Log(show);
            }
            // A picture field that does not parse is looked up as -1.
            int pic = int.TryParse(qus[2], out int parsedPic) ? parsedPic : -1;
            // The picture must be one of the loaded textures' numbers.
            if (!picNumbers.Contains(pic))
            {
                // 題目內容格式錯誤
                show = string.Format("題目文本格式不符合\r\n ID: {0}\r\n {1}\r\n 此圖片不存在: Pic{2}", i, qus[0] + qus[1] + "<color=red>" + qus[2] + "</color>" + qus[3], qus[2]);
                Debug.Log(show);
            }

            string questionAnswer = qaText.answards[i];
            // Each answer line must hold exactly two '@' separators.
            string[] d = questionAnswer.Split('@');
            if(d.Length != 3)
            {
                // 解答內容行格式錯誤
                show = string.Format("答案文本格式不符合\r\n ID: {0}\r\n {1}", i, qaText.answards[i].Replace("@", "<color=red>@</color>"));
                Debug.Log(show);
            }
        }

        DailyAnalysisText dailyAnalysis = new DailyAnalysisText();
        foreach (string an in dailyAnalysis.analysis)
        {
            // Each analysis line must split into exactly three ':' fields. These lines are checked
            // whatever their count.
            string[] line = an.Split(':');
            if (line.Length != 3)
            {
                show = string.Format("分析文本格式不符合\r\n {0}", an.Replace(":", "<color=red>:</color>"));
                Debug.Log(show);
            }
        }
        Debug.Log("***** 遊戲資料解析完畢 *****");
    }
}
