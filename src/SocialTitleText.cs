/*
 * Holds one fixed heading string in the internal title field.
 */
using UnityEngine;

public class SocialTitleText{
    internal string title="今日テスト結果:";
    }
