/*
 * Holds a fixed set of share-message lines in the thinking field; nothing in this class chooses
 * among them.
 */
using UnityEngine;

public class SocialText {
  internal string[] thinking =
  {
    "結果を見た瞬間、開いた口がふさがらなかった・・・",
    "この頭の良いヤツは誰だ！？",
    "結果に驚愕した...",
    "不測の事態に慣れてはいるが、この結果に自分は...(´ΘωΘ`)",
    "誰か、良いセラピストを紹介してくれないか？",
    "こんなんじゃ外出れないっす！！",
    "なんでこんなことに・・・誰か教えてくれ～",
    "もう誰も信用しねえ！！(╯‵□′)╯︵┴─┴",
    "今回の診断結果はマジでヤバイ！超当たってる！！",
    "この嘘つき！嘘つき！嘘つき～！ ｡･ﾟ･(ﾉД`)ヽ(ﾟДﾟ )"
  };
}
