// Stand-in for the limits server that LimitsCounterClient calls: counts the uses of each node
// and record key in memory, up to one limit given as --Limit (default 5).
public static class LimitsServer
{
	public static WebApplication Build(string[] args)
	{
		WebApplication app = WebApplication.Create(args);
		int limit = app.Configuration.GetValue("Limit", 5);
		Dictionary<(string, string), int> counts = new Dictionary<(string, string), int>();
		app.MapPost("api/v1/limits/{nodeKey}/{recordKey}", (string nodeKey, string recordKey) =>
		{
			lock (counts)
			{
				counts.TryGetValue((nodeKey, recordKey), out int count);
				if (count >= limit)
					return false;
				counts[(nodeKey, recordKey)] = count + 1;
				return true;
			}
		});
		app.MapGet("api/v1/limits/{nodeKey}/{recordKey}/status", (string nodeKey, string recordKey) =>
		{
			lock (counts)
			{
				counts.TryGetValue((nodeKey, recordKey), out int count);
				return new { limit, currentLimit = count };
			}
		});
		return app;
	}

	public static void Main(string[] args)
	{
		Build(args).Run();
	}
}
