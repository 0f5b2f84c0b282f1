/*
 * Tests the start-up licence check through the UiTest helpers. These answer the evaluation dialog,
 * record which mode's text it showed, and read the program's static product key. A cancelled first
 * start writes no licence file. A confirmed one writes the file and yields an evaluation key
 * running 31 days from today. Later starts show the Default notice, while a licence file written
 * back with its own text makes the key invalid. The last test builds a key directly and decodes it
 * with matching and non-matching names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using FNFrmw;
using Xunit;

namespace VisualXsd.Tests
{
	public class LicenseTests : UiTest
	{
		[Fact]
		public void FirstStartBeginsA31DayEvaluation()
		{
			var modes = new List<DlgEvaluationModus>();

			// Cancel makes the check return false before any file is written, so the following
			// call is again a first start; that is why modes ends with Firsttime twice.
			Assert.False(LicenseCheck(modes, DialogResult.Cancel));
			Assert.False(File.Exists(LicensePath));

			Assert.True(LicenseCheck(modes));
			Assert.Equal(new[] { DlgEvaluationModus.Firsttime, DlgEvaluationModus.Firsttime }, modes.ToArray());
			Assert.True(File.Exists(LicensePath));
			Assert.True(ProdK.IsValidKey);
			Assert.True(ProdK.IsEvalKey);
			Assert.Equal("VXSD", ProdK.ProductCode);
			// A first start on day D gives a key valid until D plus 31 days.
			Assert.Equal(DateTime.Today.AddDays(31), ProdK.ValidUntilDateTime);
		}

		[Fact]
		public void LaterStartKeepsTheEvaluation()
		{
			LicenseCheck(new List<DlgEvaluationModus>());
			var modes = new List<DlgEvaluationModus>();

			Assert.True(LicenseCheck(modes));

			Assert.Equal(new[] { DlgEvaluationModus.Default }, modes.ToArray());
			Assert.True(ProdK.IsValidKey);
		}

		[Fact]
		public void RewrittenLicenseFileEndsTheEvaluation()
		{
			LicenseCheck(new List<DlgEvaluationModus>());
			// The content is written back unchanged, yet the check still reports the expired mode
			// and an invalid key.
			File.WriteAllText(LicensePath, File.ReadAllText(LicensePath));
			var modes = new List<DlgEvaluationModus>();

			LicenseCheck(modes);

			Assert.Equal(new[] { DlgEvaluationModus.ExpieredEvaluation }, modes.ToArray());
			Assert.False(ProdK.IsValidKey);
		}

		[Fact]
		public void ProductKeyDecodesOnlyForItsCompanyAndProduct()
		{
			// Product code, product name, functionality, company, user count and two date-like
			// integers go in; the decoded key hands the code, functionality, count and both
			// integers back unchanged.
			string key = FNProductKey.MakeLicenseKey("TSTP", "Test Product", "AB", "Test Company", 5, 20301231, 20311231);

			var decoded = new FNProductKey(key, "Test Company", "Test Product");
			Assert.True(decoded.IsValidKey);
			Assert.Equal("TSTP", decoded.ProductCode);
			Assert.Equal("AB", decoded.Functionality);
			Assert.Equal(5, decoded.NumberOfUsers);
			Assert.Equal(20301231, decoded.ValidUntil);
			Assert.Equal(20311231, decoded.UpgradeUntil);
			// The issue date is not an argument: the key records the day it was made.
			Assert.Equal(DateTime.Today, decoded.KeyIssuedDateTime);

			// Decoding with a different company or product name fails, so both names must match
			// those used to make the key.
			Assert.False(new FNProductKey(key, "Other Company", "Test Product").IsValidKey);
			Assert.False(new FNProductKey(key, "Test Company", "Other Product").IsValidKey);
		}
	}
}
