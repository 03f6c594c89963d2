using Xunit;

public class AnalysisTextTests
{
    /// <summary>
    /// Each case is a score at the edge of a band. For daily results, 39 and 40 share level 7 and
    /// pair L7 with R8 rather than R7. Both 50 and 59 give level 5. A score of 60 gives level 4,
    /// but 89 already gives 3. Scores 90 to 98 give level 2, and 99 gives level 1.
    /// </summary>
    [Theory]
    [InlineData(39, "7", "BigText/bigText_L7", "BigText/bigText_R8")]
    [InlineData(40, "7", "BigText/bigText_L7", "BigText/bigText_R8")]
    [InlineData(50, "5", "BigText/bigText_L5", "BigText/bigText_R5")]
    [InlineData(59, "5", "BigText/bigText_L5", "BigText/bigText_R5")]
    [InlineData(60, "4", "BigText/bigText_L4", "BigText/bigText_R4")]
    [InlineData(89, "3", "BigText/bigText_L3", "BigText/bigText_R3")]
    [InlineData(90, "2", "BigText/bigText_L2", "BigText/bigText_R2")]
    [InlineData(98, "2", "BigText/bigText_L2", "BigText/bigText_R2")]
    [InlineData(99, "1", "BigText/bigText_L1", "BigText/bigText_R1")]
    public void DailyBands(int score, string level, string left, string right)
    {
        var info = new AnalysisText().GetDailyAnalysis(score);
        Assert.Equal(new[] { level, left, right }, new[] { info[5], info[3], info[4] });
        // Entries 0 to 2 are checked only for membership in the list, so the case holds whichever
        // line of the band is returned.
        Assert.Contains(info[0] + ":" + info[1] + ":" + info[2], new DailyAnalysisText().analysis);
    }

    /// <summary>
    /// Life bands differ from the daily ones at 40 and 59. Both give level 6 with L6 and R6, where
    /// daily gives 7 and 5.
    /// </summary>
    [Theory]
    [InlineData(39, "7", "BigText/bigText_L7", "BigText/bigText_R8")]
    [InlineData(40, "6", "BigText/bigText_L6", "BigText/bigText_R6")]
    [InlineData(59, "6", "BigText/bigText_L6", "BigText/bigText_R6")]
    [InlineData(60, "4", "BigText/bigText_L4", "BigText/bigText_R4")]
    [InlineData(99, "1", "BigText/bigText_L1", "BigText/bigText_R1")]
    public void LifeBands(int score, string level, string left, string right)
    {
        var info = new AnalysisText().GetLifeAnalysis(score);
        Assert.Equal(new[] { level, left, right }, new[] { info[5], info[3], info[4] });
        Assert.Contains(info[0] + ":" + info[1] + ":" + info[2], new LifeAnalysisText().analysis);
    }

    /// <summary>
    /// Genealogy bands sit a level lower: 39 gives 6 with R6 instead of 7 with R8, and 89 still
    /// shares level 4 with 60.
    /// </summary>
    [Theory]
    [InlineData(39, "6", "BigText/bigText_L6", "BigText/bigText_R6")]
    [InlineData(50, "5", "BigText/bigText_L5", "BigText/bigText_R5")]
    [InlineData(60, "4", "BigText/bigText_L4", "BigText/bigText_R4")]
    [InlineData(89, "4", "BigText/bigText_L4", "BigText/bigText_R4")]
    public void GenealogyBands(int score, string level, string left, string right)
    {
        var info = new AnalysisText().GetGenealogyAnalysis(score);
        Assert.Equal(new[] { level, left, right }, new[] { info[5], info[3], info[4] });
        Assert.Contains(info[0] + ":" + info[1] + ":" + info[2], new GenealogyAnalysisText().analysis);
    }

    [Fact]
    public void GenealogyTopBandLevelFollowsTheText()
    {
        var texts = new GenealogyAnalysisText().analysis;
        for (int i = 0; i < 30; i++)
        {
            var info = new AnalysisText().GetGenealogyAnalysis(95);
            bool first = texts[0].StartsWith(info[0] + ":" + info[1] + ":");
            Assert.Equal(first ? "1" : "2", info[5]);
            Assert.Equal(first ? "BigText/bigText_R1" : "BigText/bigText_R2", info[4]);
        }
    }
}
