/*
 * Tests that LogThread hands each log type's messages to DumpMessageEvent in batches, one per
 * interval of seconds, and that Close hands over the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using OBRERIX.CW.SharedLibrary;
using Xunit;

public class LogThreadTests
{
    static LogMessage Message(string text)
    {
        return new LogMessage() { Message = text };
    }

    [Fact]
    public void BatchesAreHandedOverOneIntervalApart()
    {
        const int interval = 4;
        var batches = new List<(DateTime time, string[] messages)>();
        // Released by the handler, which runs on the log thread, so the test can wait for each
        // batch.
        var handed = new SemaphoreSlim(0);
        var logThread = new LogThread();
        logThread.DumpMessageEvent += (type, messages) =>
        {
            lock (batches)
                batches.Add((DateTime.Now, messages.Select(x => x.Message).ToArray()));
            handed.Release();
        };
        var created = DateTime.Now;
        logThread.CreateLogType(1, new LogData(interval));
        // Added before Initial, but the type already exists, so it is kept.
        logThread.AddLog(1, Message("a"));
        logThread.Initial();
        try
        {
            // The timeout makes a stalled thread fail the test instead of hanging it.
            Assert.True(handed.Wait(TimeSpan.FromSeconds(60)));
            logThread.AddLog(1, Message("b"));
            Assert.True(handed.Wait(TimeSpan.FromSeconds(60)));
        }
        finally
        {
            // Stops the thread even when a wait fails.
            logThread.Close();
        }

        Assert.Equal(new[] { "a" }, batches[0].messages);
        Assert.True(batches[0].time >= created.AddSeconds(interval));
        Assert.Equal(new[] { "b" }, batches[1].messages);
        // Not before the next interval: one second (a pass of the thread) would fail this.
        Assert.True(batches[1].time - batches[0].time >= TimeSpan.FromSeconds(interval - 0.5));
    }

    [Fact]
    public void CloseHandsOverWhatIsLeftAndDropsUnknownTypes()
    {
        var batches = new List<(int type, string[] messages)>();
        var logThread = new LogThread();
        logThread.DumpMessageEvent += (type, messages) => batches.Add((type, messages.Select(x => x.Message).ToArray()));
        // No type 1 exists yet, so this message is dropped.
        logThread.AddLog(1, Message("before any type"));
        // A 600-second interval means only Close can hand anything over.
        logThread.CreateLogType(1, new LogData(600));
        logThread.Initial();
        logThread.AddLog(1, Message("kept"));
        logThread.AddLog(2, Message("dropped"));
        logThread.Close();

        Assert.Single(batches);
        Assert.Equal(1, batches[0].type);
        Assert.Equal(new[] { "kept" }, batches[0].messages);
    }
}
