/*
 * Each test starts its own server with a limit of two, so counts never carry over between tests,
 * then checks adds and status against that limit.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using SELBEVAN.LimitsCounter.Client;
using Xunit;

public class LimitsCounterClientTests
{
	static async Task<LimitsCounterClient> StartServerAsync()
	{
		// Port 0 lets the OS pick a free port, so several servers can run at once.
		WebApplication app = LimitsServer.Build(new[] { "--urls=http://127.0.0.1:0", "--Limit=2" });
		await app.StartAsync();
		return new LimitsCounterClient(app.Urls.First());
	}

	[Fact]
	public async Task AddingIsRefusedOnceTheLimitIsReached()
	{
		LimitsCounterClient client = await StartServerAsync();
		// The '?' and '/' check that the record key reaches the server as a single key.
		Assert.True(await client.AddLimitAsync("n", "a?b/c"));
		Assert.True(await client.AddLimitAsync("n", "a?b/c"));
		// The third add is refused at 2 of 2, while the record key "a" keeps its own count.
		Assert.False(await client.AddLimitAsync("n", "a?b/c"));
		Assert.True(await client.AddLimitAsync("n", "a"));
	}

	[Fact]
	public async Task StatusCountsUsesAndBlocksAtTheLimit()
	{
		LimitsCounterClient client = await StartServerAsync();
		await client.AddLimitAsync("n", "a?b/c");
		LimiterStatusResult status = await client.GetStatusAsync("n", "a?b/c");
		Assert.Equal((2, 1, false), (status.Limit, status.CurrentLimit, status.IsBlocked));
		await client.AddLimitAsync("n", "a?b/c");
		Assert.True((await client.GetStatusAsync("n", "a?b/c")).IsBlocked);
	}

	[Fact]
	public async Task UnroutedRequestGivesFalseFromAddingAndThrowsFromStatus()
	{
		LimitsCounterClient client = await StartServerAsync();
		Assert.False(await client.AddLimitAsync("n", ""));
		await Assert.ThrowsAsync<Exception>(() => client.GetStatusAsync("n", ""));
	}
}
