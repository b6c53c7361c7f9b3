/*
 * Holds per-world stage data: the stars needed to open each boss stage, the stars each stage
 * holds, each stage's name, and a sum of stars earned in the current world. Star lookups take a
 * zero-based world and stage, while Name takes one-based ones. Both star helpers check their
 * bounds against the name table's shape, so the star and name tables must both stay 8 worlds by 7
 * stages.
 */
using UnityEngine;

public static class StageSubData
{
    /// <summary>
    /// Indexed by zero-based world: BossStageOpen uses NowStage.world − 1, so world 3 needs 20
    /// stars.
    /// </summary>
    public static int[] bossstageopen = {
                                            15,
                                            18,
                                            20,
                                            22,
                                            24,
                                            27,
                                            30,
                                            45,
                                        };

    // ボスステージ解禁必要星数
    public static int BossStageOpen()
    {
        // World 0 or below logs a message and returns 99; a world past the end of the table
        // throws.
        if (SaveData.NowStage.world - 1 >= 0)
        {
            return bossstageopen[SaveData.NowStage.world - 1];
        }
        Debug.Log("StageSubData BossStageOpen");

        return 99;
    }



    #region 総獲得星数

    public static int Get_One_World_Star()
    {
        int TotalStar = 0;

        // Starts at state index 1, skips index 0, and sums every later state of the current world
        // in the selected save.
        for (int a = 1; a < SaveData.playdata[SaveData.SelectPlayData].world[SaveData.NowStage.world].state.Length; a++)
        {
            TotalStar += SaveData.playdata[SaveData.SelectPlayData].world[SaveData.NowStage.world].state[a].getstar;
        }

        return TotalStar;
    }


    #endregion

    #region 星の数ハメ殺しぽむ。
    /// <summary>
    /// star[w][s] is the number of stars stage s of world w holds; both indices are zero-based.
    /// </summary>
    static int[][] star = {
        new int[]{3,5,4,4,4,4,4,},
        new int[]{4,6,7,6,4,6,10,},
        new int[]{5,6,6,6,5,5,6,},
        new int[]{5,5,4,5,5,6,13,},
        new int[]{5,7,6,5,6,5,8,},
        new int[]{6,9,8,6,7,6,8,},
        new int[]{8,7,6,6,7,6,9,},
        new int[]{12,5,8,9,5,9,10,},
    };

    public static int GetStarData(int world, int stage)
    {
        if (world >= 0 && stage >= 0
            && name.Length > world && name[world].Length > stage)
        {
            return star[world][stage];
        }

        // 99 marks an out-of-range stage. Callers that compare getstar against it treat the stage
        // as not done unless 99 stars are recorded.
        return 99;
    }

    public static void StarCount(int world, int stage, int _Count)
    {
        if (world >= 0 && stage >= 0
            && name.Length > world && name[world].Length > stage)
        {
            // A different count is logged but still written, and it replaces the table value for
            // the rest of the run.
            if (star[world][stage] != _Count)
            {
                Debug.Log("StarCount NOT Equal");
            }
            star[world][stage] = _Count;
        }
    }
    #endregion

    #region ステージ名
    private static string[][] name = new string[][]{
                new string[]{
                              "星集め、始まりよ！",
                              "降りる！ブロック山",
                              "押して押さないで！",
                              "ベルトコンベアぱんだ",
                              "動く床って不思議！",
                              "ぽむぽむアイランド",
                              "ほしげっとバトル！",
                             },
                new string[]{
                              "この打ち心地は…！",
                              "すいっちおすドミノ",
                              "海辺を！はしれとべ！",
                              "痛いぞビーチバレー",
                              "危険な水上リフト",
                              "ぐるぐるアイランド",
                              "競争！シーサイドっ！",
                             },
                new string[]{
                              "風が…吹く！",
                              "スノースノー渓谷",
                              "つるつるラビリンス",
                              "氷の落ちる谷",
                              "ゆきだまぷっしゅっしゅ",
                              "脱出！こおりかべ！",
                              "頂上を目指せっ★",
                             },
                new string[]{
                              "ループするパンダ",
                              "ドミノとチクタクブロック",
                              "スィング！あんどジャンプ！",
                              "じゃまじゃまルーム",
                              "とびだせ！おもちゃばこ！",
                              "とい・せんそう！",
                              "みるのまじかる☆とれいん",
                             },
                new string[]{
                              "回る歯車の部屋",
                              "危険なギアギア鉄球",
                              "ジブラルタル海峡",
                              "予感を信じる？",
                              "狙われたぱんだ",
                              "ぐるぐるな戦場",
                              "目指せてっぺん時計塔！",
                             },
                new string[]{
                              "空を舞え！くねくねと☆",
                              "バットで往く空の街",
                              "空中庭園のまもの！",
                              "集中！ほそいほそいロード",
                              "風の谷と釘バット",
                              "大空と箱とぱんだ",
                              "天空を仰ぐ双子の塔",
                             },
                new string[]{
                              "星空も私のものよ！",
                              "水晶の迷宮",
                              "スターストリームぱんだ",
                              "弾むよ赤い星",
                              "ソラを舞え！",
                              "そう。わたくしが流れ星☆",
                              "天の川に素敵な願いを",
                             },
                new string[]{
                              "まるまるやからの挑戦！",
                              "フシギな世界…？",
                              "ぐるぐる三次元",
                              "ですです鉄球砦",
                              "華麗に飛びマスター！",
                              "とどろくデスタワー",
                              "ＶＳまるまるや☆",
                             },
                };


    public static string Name(int world, int stage)
    {
        // Takes a one-based world and stage: Name(2, 3) returns name[1][2], and anything out of
        // range gives an empty string.
        if (world - 1 >= 0 && stage - 1 >= 0
            && name.Length > world - 1 && name[world - 1].Length > stage - 1)
        {
            return name[world - 1][stage - 1];
        }

        return string.Empty;
    }
    #endregion



}
