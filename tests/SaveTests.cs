/*
 * Tests that one frame after launch writes a 36-byte save of one double and seven four-byte
 * fields, where the field at offset 28 counts launches.
 */
using System;
using System.Linq;
using Xunit;

public class SaveTests : Play
{
    [Fact]
    public void SplashStartWritesTheLayoutAndCountsEachBoot()
    {
        Launch();
        Frames(1);
        // 8 bytes for the double plus 7 fields of 4 bytes gives 36.
        Assert.Equal(8 + 7 * 4, Save().Length);
        Assert.Equal(1u, BitConverter.ToUInt32(Save(), 28));
        Launch();
        Frames(1);
        Assert.Equal(2u, BitConverter.ToUInt32(Save(), 28));
    }

    [Fact]
    public void AnEmptyFileKeepsTheDefaultsAndAShortOneWhatItHolds()
    {
        System.IO.File.WriteAllBytes(System.IO.Path.Combine(data, "save.data"), new byte[0]);
        Launch();
        Frames(1);
        Assert.Equal(0.0, BitConverter.ToDouble(Save(), 0));
        Assert.Equal(1u, BitConverter.ToUInt32(Save(), 28));
        // This 16-byte file ends before offset 28, so the counter restarts at 1 while the double
        // at offset 0 is kept.
        System.IO.File.WriteAllBytes(System.IO.Path.Combine(data, "save.data"), BitConverter.GetBytes(12.5).Concat(new byte[8]).ToArray());
        Launch();
        Frames(1);
        Assert.Equal(8 + 7 * 4, Save().Length);
        Assert.Equal(12.5, BitConverter.ToDouble(Save(), 0));
        Assert.Equal(1u, BitConverter.ToUInt32(Save(), 28));
    }
}
