/*
 * Checks that an ID from Authorize's two-argument form authorizes only the same company and file,
 * and that an ID made with a date and the true flag authorizes until that date.
 */
using System;
using CommonUIManaged.Utility;
using Xunit;

namespace Program.Tests
{
	public class AuthorizeTests
	{
		[Fact]
		public void IdMadeForOneCompanyAndFileIsRefusedForAnother()
		{
			string id = new Authorize("TestCompany", "Test.dmx").Result;
			Assert.True(new Authorize("TestCompany", "Test.dmx", id).IsAuthorized);
			Assert.False(new Authorize("OtherCompany", "Test.dmx", id).IsAuthorized);
			Assert.False(new Authorize("TestCompany", "Other.dmx", id).IsAuthorized);
		}

		[Fact]
		public void DateBasedIdHoldsUntilItsDate()
		{
			// A date one day back gives an ID already expired, and one thirty days ahead gives an
			// ID still valid.
			string past = new Authorize("TestCompany", "Test.dmx", DateTime.Now.AddDays(-1).ToString(), true).Result;
			string future = new Authorize("TestCompany", "Test.dmx", DateTime.Now.AddDays(30).ToString(), true).Result;
			Assert.False(new Authorize("TestCompany", "Test.dmx", past).IsAuthorized);
			Assert.True(new Authorize("TestCompany", "Test.dmx", future).IsAuthorized);
		}
	}
}
