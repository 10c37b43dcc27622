using System.Collections.Generic;
using MyExtensionMethod;
using Xunit;

public class ExtensionMethodTests
{
    [Fact]
    public void DictionaryHelpersKeepOrReplaceAsNamed()
    {
        var dict = new Dictionary<int, string>();
        dict.TryAdd(1, "a").TryAdd(1, "b");
        Assert.Equal("a", dict[1]);
        dict.AddOrPeplace(1, "c");
        Assert.Equal("c", dict[1]);
        Assert.Equal("none", dict.GetValue(2, "none"));
        var more = new[] { new KeyValuePair<int, string>(1, "d"), new KeyValuePair<int, string>(2, "e") };
        dict.AddRange(more, false);
        Assert.Equal("c", dict[1]);
        dict.AddRange(more, true);
        Assert.Equal("d", dict[1]);
    }
}
