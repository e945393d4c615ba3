/*
 * Unit tests for the three KWIC steps on their own: circular shifting, setting aside shifts that
 * open with a noise word, and sorting.
 */
namespace KWIC.Tests;

public class KwicTests
{
    [Fact]
    public void CircularShiftGivesEveryOtherRotationOfEachSentence()
    {
        var shifts = new CircularShift().getCS(new List<string> { "key word context", "plain text" });

        Assert.Equal(new[] { "word context key", "context key word", "text plain" }, shifts);
    }

    [Fact]
    public void NoiseElimatorSetsAsideShiftsThatStartWithANoiseWordInAnyCase()
    {
        // In these cases only a first word of the, of or a counts as noise, so "theory of", "an
        // owl" and "web the" are kept.
        var shifts = new List<string> { "The web", "tHE web", "oF mice", "A cat", "web the", "theory of", "an owl", "Often" };

        var result = new NoiseElimator().getNECS(shifts);

        Assert.Equal(new[] { "web the", "theory of", "an owl", "Often" }, result[0]);
        Assert.Equal(new[] { "The web", "tHE web", "oF mice", "A cat" }, result[1]);
    }

    [Fact]
    public void AlphabetizerSortsTheShifts()
    {
        var sorted = new Alphabetizer().alphabetize(new List<string> { "web world", "world web", "alpha web", "web alpha" });

        Assert.Equal(new[] { "alpha web", "web alpha", "web world", "world web" }, sorted);
    }
}
