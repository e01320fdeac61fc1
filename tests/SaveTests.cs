using System;
using System.IO;
using Xunit;

public class SaveTests : Play
{
    byte[] Saved() => File.ReadAllBytes(Path.Combine(data, "save.data"));

    [Fact]
    public void SplashStartWritesTheLayoutAndCountsEachBoot()
    {
        Launch();
        Frames(1);
        Assert.Equal(8 + 7 * 4, Saved().Length);
        Assert.Equal(1u, BitConverter.ToUInt32(Saved(), 28));
        Launch();
        Frames(1);
        Assert.Equal(2u, BitConverter.ToUInt32(Saved(), 28));
    }

    [Fact]
    public void AnEmptyFileKeepsTheDefaults()
    {
        File.WriteAllBytes(Path.Combine(data, "save.data"), new byte[0]);
        Launch();
        Frames(1);
        Assert.Equal(0.0, BitConverter.ToDouble(Saved(), 0));
        Assert.Equal(1u, BitConverter.ToUInt32(Saved(), 28));
    }
}
