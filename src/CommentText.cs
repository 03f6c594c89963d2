/*
 * Picks one random line of Japanese dialogue for the game. GetStartDialogue chooses an opening
 * line from the score last saved in PlayerPrefs for the current SickGame.gametype.
 * GetAnsweredComment chooses a reaction to an answer from the sickmode flag and the same gametype.
 * Each method builds a string array for the case at hand and then draws one element with
 * Random.Range. Neither method keeps state between calls, so repeated calls may return different
 * lines.
 */
using UnityEngine;

public class CommentText {

    internal string GetStartDialogue()
    {
        // This single fallback line is returned whenever the saved score is not above zero, for
        // example on a first play or when gametype matches none of the cases below.
        string[] start = { "へへへ、一番合っていると思った答えを選んでね"};
        // diff holds the last saved score for the current mode; it stays 0 when gametype is not 0,
        // 1 or 2, which leads to the fallback line.
        int diff = 0;
        
        switch((int)SickGame.gametype)
        {
            case 0: // DAILY
                // GetInt returns the default 0 when the key was never saved, so a mode that has
                // not been played is treated the same as a missing score.
                diff = PlayerPrefs.GetInt("Sick_LastDailyScore", 0);
                break;
            case 1://LIFE
                diff = PlayerPrefs.GetInt("Sick_PersonalityScore", 0);
                break;
            case 2://GENEALOGY
                diff = PlayerPrefs.GetInt("Sick_LastGenealogyScore", 0);
                break;
        }

        // The score bands are 1–59, 60–79, and 80 and above. For example, a saved score of 75
        // fails this test, passes the next one, and gets the middle set of three lines.
        if (diff > 0 && diff < 60)
        {
            start = new string[]{	
          "ちぇ、つまんねえヤツ。もう二度とこんな結果出さないでくれよ",
          "普通に答えてもつまんなくね？質問の意図が理解できてないんじゃないかなー",
          "今回こそは・・・うぅぅ",
        };
        }
        else if (diff >= 60 && diff < 80)
        {
            start = new string[]{	
          "前回は悪くなかったけど、今回はどうだろうね・・・",
          "前回の評価、画面保存した？フフフ",
          "成長したキミを見せてくれ！！ ",
        };
        }
        else if (diff >= 80)
        {
            start = new string[]{	
          "そうそう、キミのママは前回のキミの高評価を知ってるの？",
          "今日の結果、前回と同じだって思ってない？ククク",
          "わあ！ マジぱねぇなおい。まだやるの？",
        };
        }
        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // Length - 1 and every line in the chosen array is equally likely.
        return start[Random.Range(0, start.Length)];
    }
    internal string GetAnsweredComment( bool sickmode)
    {
        // The list assigned here depends first on sickmode and then, only in sick mode, on
        // gametype.
        string[] selected = null;

        if (sickmode)
        {
            switch ((int)SickGame.gametype)
            {
                case 0:
                    // The first six lines appear in all three gametype lists; the remaining lines
                    // differ for each mode.
                    selected = new string[]{
                    "キミの良心は痛まないの？",
                    "キミ、マジ最高！",
                    "今の回答、ママは知ってる？",
                    "キミが覚醒する瞬間を目撃した",
                    "これは・・・マジでやばい、やばすぎるッ！",
                    "奥さん、愛してます！！",
                    "今日のキミ、何か調子悪そうだねぇ",
                    "大丈夫？医者に診てもらったら？",
                    "Happy,Sick Day!!",
                    "休暇届け出さないの？里帰りでもしてくれば？",
                    "やめろ！ヤマネコに罪はない!!",
                    "キミ・・・今日、便秘してる？",
                    "小さな幸せ、クソな人生どっちがいい？",
                    "万一に備えて、今日は出かけない方がいい",
                    "今日のキミも変態だ♥",
                    "病的なキミはなんて美しいんだ！",
                    "毎日、寿司を食べてたらお金がなくなっちゃうよ",
                    "こんなキミを見れて、ワタシはとっても満足だ",
                    "『キミ』は、『マジで』、『やばい』、『FUCK!』",
                    "今日は天気が良いね～。バカになるにはもってこいの日だ",
                    };
                    break;
                case 1:
                    selected = new string[]{
                    "キミの良心は痛まないの？",
                    "キミ、マジ最高！",
                    "今の回答、ママは知ってる？",
                    "キミが覚醒する瞬間を目撃した",
                    "これは・・・マジでやばい、やばすぎるッ！",
                    "奥さん、愛してます！！",
                    "誰でも暗い一面を持っている",
                    "分かる、分かるよキミの気持ち",
                    "実際に発病したら医者に診てもらうのが義務だ",
                    "ああ、人生はやっぱり素晴らしい。ワタシを見て",
                    "バカになってもいいけど、絶望はしちゃいけないよ",
                    "ワタシに弟子入りしたいって？フフフ・・・",
                    "まさか更年期じゃないよね？",
                    "今の答え、気に入った♥",
                    "FUCK、キミはある意味・・・",
                    "キミがバカだからって、恥じることはないんだよ\r\nヽ(・ω・｀)",
                    "ああああ・・・・・ああ・・・・・・あああ・・・",
                    "自分を棚に上げて、他人を変態呼ばわりするな",
                    "バカと正面から向き合えば、恐れるものは何もない",
                    "キミは人じゃない、変人だ！",
                    "キミの魂が変態！変態！と叫んでいるぞ",
                    };
                    break;
                case 2:
                    selected = new string[]{
                    "キミの良心は痛まないの？",
                    "キミ、マジ最高！",
                    "今の回答、ママは知ってる？",
                    "キミが覚醒する瞬間を目撃した",
                    "これは・・・マジでやばい、やばすぎるッ！",
                    "奥さん、愛してます！！",
                    "キミのご先祖様とニーチェは仲が良い？",
                    "もしキミの、ひいひいひいじいさんが知ったら・・・",
                    "キミ、今年は墓参りに行ってないんじゃない？",
                    "ご先祖様が夢枕に立っても怖くないの？",
                    "キミのご先祖様は、すごく面白いんだね！フフ",
                    "さっき、ある人がキミのことを誉めていたよ",
                    "初心を忘れずにって言うけど、キミは何も覚えちゃいないね",
                    "キミは自分をひけらかしたいの？",
                    "たった今、キミが発病したことに気づいたかな？",
                    "同志は遙か遠方から現れる。カレらと一緒に戯れよう",
                    "”バカ”と”快楽”は、人生に欠かせない",
                    "キミのご先祖様ってすごいねッ！",
                    "キミのご先祖様の友人として鼻が高いよ",
                    "南北朝時代のキミのご先祖様が、iPadが欲しいんだって",
                    "漢王朝のキミのご先祖様が、『三国志』を燃やしてみせてくれだって",
                    "唐朝時代のキミのご先祖様が最近、AKB48にハマってるらしいよ",
                    "キミは自分の祖先が真田由紀村ということを知らないのか!?",
                    "キミが覚醒しないと、化けて出てやるってご先祖様が言ってたよ",
                    "毎年のご先祖様の供養を忘れずにね！\r\n(・ω<) ",
                    "ご先祖様も相当ストレスがあるみたいよ",
                    };
                    break;
            }
        }
        else
        {
            // This list is used for every gametype, so gametype only affects the result when
            // sickmode is true.
            selected = new string[]{	
          "うん、とっても普通",
                    "え、それだけ？",
                    "今日のキミは、”まともな人間”が合ってるよ",
                    "今日は散歩日和だね♥",
                    "”普通の人”を演じるのも簡単じゃないね",
                    "ワタシみたいになるのはイヤ？ねえイヤなの？\r\n(=´；ω；｀=)",
                    "もし、全ての人間がキミみたいに”まとも”だったら、世界の終りだよ",
                    "キミは天使から良心を買ったのかい？",
                    "ついに、世界平和が訪れたのだろうか？",
                    "お疲れさま・・・",
                    "間違って押しちゃったんだよね？そうに違いない！！",
                    "人間、バカはいいけど、つまらないのはダメ！",
                    "ワタシの秘密を知りたくないの？",
        };
        }
        // Draws one element uniformly in the same way as GetStartDialogue; with the 20-line
        // gametype 0 list, for example, the index runs from 0 to 19.
        return selected[Random.Range(0, selected.Length)];
    }
}
