/*
 * Checks FPCommonUtil's string, byte, base and time helpers and the Truncate extension against
 * fixed inputs.
 */
using System;
using Xunit;

public class CommonUtilTests {
	[Fact]
	public void StringHelpersGiveWhatTheirCommentsState() {
		Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", FPCommonUtil.SHA1("abc"));
		Assert.Equal("hé", FPCommonUtil.GetString(FPCommonUtil.GetBytes("hé")));
		// GetString stops at the first zero byte, so { 65, 0, 66 } reads as "A".
		Assert.Equal("A", FPCommonUtil.GetString(new byte[] { 65, 0, 66 }));
		// The odd trailing digit is dropped: "41" and "42" give "AB" and the lone "4" is ignored.
		Assert.Equal("AB", FPCommonUtil.ConvertHextoAscii("41424"));
		Assert.Equal("4142", FPCommonUtil.ConvertAsciiToHex("AB"));
		// 99 is 2 × 36 + 27, and digit 27 is written R.
		Assert.Equal("2R", FPCommonUtil.BaseConvert("99", 10, 36));
		Assert.Equal(90, FPCommonUtil.DateTimeToUnixTimestamp(new DateTime(1970, 1, 1).ToLocalTime().AddSeconds(90)), 3);
		Assert.Equal("abc", "abcdef".Truncate(3));
		Assert.Equal("ab", "ab".Truncate(3));
		Assert.Equal(string.Empty, string.Empty.Truncate(3));
	}
}
