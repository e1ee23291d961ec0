/*
 * Sends one use of the node and record key from the command line to the server, then prints that
 * key's limit status.
 */
using System;
using SELBEVAN.LimitsCounter.Client;

LimitsCounterClient client = new LimitsCounterClient(args[0]);
Console.WriteLine("Added: " + await client.AddLimitAsync(args[1], args[2]));
LimiterStatusResult status = await client.GetStatusAsync(args[1], args[2]);
Console.WriteLine($"Limit: {status.Limit}, CurrentLimit: {status.CurrentLimit}, IsBlocked: {status.IsBlocked}");
