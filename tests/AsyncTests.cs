/*
 * Tests of DraneTro.Async driven by Host frames. Each test starts from UnityScope.NewWorld(true).
 */
using System;
using System.Collections.Generic;
using Assets.game.logic;
using DraneTro.Async;
using UnityEngine;
using Xunit;

// DraneTro.Async: futures, timers on the frame clock, and atoms with dependency tracking.
[Collection("Unity")]
public class AsyncTests
{
    public AsyncTests()
    {
        D001Tests.UnityScope.NewWorld(true);
    }

    // --- Future chains

    [Fact]
    public void ChainRunsFromTheEngineLoopAfterTheCallInTheOrderAttached()
    {
        var log = new List<string>();
        // Nothing runs during the call: only "after" is logged until Host.Frame. The first frame
        // runs "a" and then the completer's callbacks in the order they were attached. The steps
        // that wait on the inner Future.Value(2) finish within the next 0.1 s.
        Future.Value()
            .Then(() => log.Add("a"))
            .Then(() => Future.Value(2))
            .Then(x => log.Add("b" + x))
            .WhenComplete(() => log.Add("c"));
        var completer = new Completer();
        completer.future.Then(() => log.Add("1"));
        completer.future.Then(() => log.Add("2"));
        completer.Complete();
        log.Add("after");
        Assert.Equal(new[] { "after" }, log);

        Host.Frame();
        Assert.Equal(new[] { "after", "a", "1", "2" }, log);
        Host.Run(0.1f);
        Assert.Equal(new[] { "after", "a", "1", "2", "b2", "c" }, log);
    }

    [Fact]
    public void ErrorSkipsThenReachesCatchAndIsSwallowed()
    {
        var log = new List<string>();
        // The throw skips the Then, Catch handles the error, and the chain continues, so result
        // succeeds.
        var result = Future.Run(() => { throw new InvalidOperationException("boom"); })
            .Then(() => log.Add("skipped"))
            .Catch(ex => log.Add("caught " + ex.Message))
            .Then(() => log.Add("after catch"));
        Host.Run(0.1f);

        Assert.Equal(new[] { "caught boom", "after catch" }, log);
        Assert.True(result.isDone && !result.isFailed);
    }

    [Fact]
    public void TypedCatchLetsOtherErrorsThrough()
    {
        Exception reached = null;
        var typedCalled = false;
        // The typed Catch ignores a different exception type, and the untyped one receives it. A
        // typed Catch on a Future<int> can also supply the value 5 in place of the error.
        Future.Error(new InvalidOperationException())
            .Catch<OperationCanceledException>(ex => typedCalled = true)
            .Catch(ex => reached = ex);
        var recovered = Future.Error<int>(new OperationCanceledException()).Catch<OperationCanceledException>(ex => 5);
        Host.Run(0.1f);

        Assert.False(typedCalled);
        Assert.IsType<InvalidOperationException>(reached);
        Assert.Equal(5, recovered.value);
    }

    [Fact]
    public void WhenCompleteRunsOnBothPathsAndKeepsTheOutcome()
    {
        var runs = 0;
        var ok = Future.Value(3).WhenComplete(() => runs++);
        var failed = Future.Error(new TimeoutException()).WhenComplete(() => runs++);
        // Handling the failure keeps it out of the unobserved-error reports, as the
        // UnobservedError test shows.
        failed.Catch(ex => { });
        Host.Run(0.1f);

        Assert.Equal(2, runs);
        Assert.Equal(3, ok.value);
        Assert.IsType<TimeoutException>(failed.error);

        var navigation = new Completer();
        // When WhenComplete's callback returns a future, the outcome waits for that future and
        // then keeps the original value 4.
        var waiting = Future.Value(4).WhenComplete(() => navigation.future);
        Host.Run(0.1f);
        Assert.False(waiting.isDone);
        navigation.Complete();
        Host.Run(0.1f);
        Assert.Equal(4, waiting.value);
    }

    [Fact]
    public void RunFlattensAPendingFutureAndCompleterCompletesOnce()
    {
        var completer = new Completer<string>();
        // Run waits for the future that the lambda returns, so result stays pending until the
        // completer fires; completing it a second time throws.
        var result = Future.Run(() => completer.future).Then(s => s + "!");
        Host.Run(0.1f);
        Assert.False(result.isDone);

        completer.Complete("done");
        Host.Run(0.1f);
        Assert.Equal("done!", result.value);
        Assert.Throws<InvalidOperationException>(() => completer.Complete("again"));
    }

    // --- Frame clock

    [Fact]
    public void DelayedCompletesAfterItsFrames()
    {
        var delayed = Future.Delayed(0.5f);
        // After 0.4 s the half-second delay is pending, and after 0.6 s in all it is done.
        Host.Run(0.4f);
        Assert.False(delayed.isDone);

        Host.Run(0.2f);
        Assert.True(delayed.isDone);
    }

    [Fact]
    public void TimeoutTakesTheFallbackOnlyWhenTheSourceIsLate()
    {
        var late = new Completer<int>().future.Timeout(1, () => Future.Value(-1));
        var source = new Completer<int>();
        var onTime = source.future.Timeout(1, () => Future.Value(-1));

        // The source completes at 0.5 s, inside its 1 s limit, and keeps 7. The one that never
        // completes takes the fallback -1 by 1.2 s.
        Host.Run(0.5f);
        source.Complete(7);
        Host.Run(0.7f);

        Assert.Equal(-1, late.value);
        Assert.Equal(7, onTime.value);
    }

    [Fact]
    public void UnobservedErrorReportsOnlyUnhandledFailures()
    {
        var reported = new List<Exception>();
        Action<Exception> handler = reported.Add;
        Future.UnobservedError += handler;
        try
        {
            var unhandled = new ArgumentException("nobody");
            var handled = new ArgumentException("caught");
            // Two frames let the failure run and get reported; Single checks that it is reported
            // exactly once.
            Future.Value().Then(() => { throw unhandled; });
            Future.Run(() => { throw handled; }).Catch(ex => { });
            Host.Frame();
            Host.Frame();

            Assert.Single(reported.FindAll(e => e == unhandled));
            Assert.DoesNotContain(handled, reported);
        }
        finally
        {
            Future.UnobservedError -= handler;
        }
    }

    [Fact]
    public void DisposedTimerDoesNotRunAndPeriodicRepeats()
    {
        var fired = 0;
        var ticks = 0;
        // A timer disposed before it fires never runs. The 0.25 s period ticks at 0.25, 0.5, 0.75
        // and 1.0 within 1.1 s, making 4, and none tick after Dispose.
        Timer.Delayed(0.1f, () => fired++).Dispose();
        var periodic = Timer.RunPeriodic(0.25f, () => ticks++);

        Host.Run(1.1f);
        periodic.Dispose();
        Host.Run(1f);

        Assert.Equal(0, fired);
        Assert.Equal(4, ticks);
    }

    // --- Atoms

    [Fact]
    public void FuncAtomRecomputesOnlyAfterAnAtomItReadChanges()
    {
        var source = Atom.Value(2);
        var computes = 0;
        var doubled = Atom.Func(() => { computes++; return source.value * 2; });

        // The second read uses the cache. Writing the source only marks the value stale, and the
        // next read recomputes.
        Assert.Equal(4, doubled.value);
        Assert.Equal(4, doubled.value);
        Assert.Equal(1, computes);

        source.value = 5;
        Assert.Equal(1, computes);
        Assert.Equal(10, doubled.value);
        Assert.Equal(2, computes);
    }

    [Fact]
    public void ReactionReRunsOnChangeUntilDisposed()
    {
        var source = Atom.Value("a");
        var doubled = Atom.Func(() => source.value + source.value);
        var seen = new List<string>();
        // The reaction runs once at creation ("aa") and again after the source changes ("bb");
        // after Dispose, "c" reaches nothing.
        var reaction = Atom.RunReaction(() => seen.Add(doubled.Get()));

        source.Set("b");
        reaction.Dispose();
        source.Set("c");

        Assert.Equal(new[] { "aa", "bb" }, seen);
    }

    [Fact]
    public void PropAtomIsActiveWhileSomethingDependsOnIt()
    {
        // The game's TimerAtom adds one a second, only while it is active.
        var timer = new TimerAtom(1f);
        // A Func atom that nothing reads does not activate the timer, so it stays at 0 over 2.5 s.
        var viaFunc = Atom.Func(() => timer.value + 1);
        Host.Run(2.5f);
        Assert.Equal(0, timer.value);

        var seen = new List<int>();
        // seen gets 1, 2 and 3 from the values 0, 1 and 2. The write gives 11, and the ticks after
        // it give 12 and 13.
        var reaction = Atom.RunReaction(() => seen.Add(viaFunc.Get()));
        Host.Run(2.5f);
        Assert.Equal(2, timer.value);
        // A write while active keeps its one timer: a second one would count twice, and a
        // restarted one would tick only once by now.
        timer.value = 10;
        Host.Run(1.75f);
        Assert.Equal(12, timer.value);

        reaction.Dispose();
        Host.Run(2.5f);
        Assert.Equal(12, timer.value);
        Assert.Equal(new[] { 1, 2, 3, 11, 12, 13 }, seen);
    }

    [Fact]
    public void ForceUpdateRecomputesAMemoOverPlainState()
    {
        var muted = false;
        IAtom<bool> mem = null;
        // Atom.Of memoizes into mem over a plain bool, not an atom, so flipping muted is not seen:
        // isMuted() stays false until ForceUpdate recomputes it and the reaction adds true.
        Func<bool> isMuted = () => Atom.Of(ref mem, () => muted);
        var shown = new List<bool>();
        var reaction = Atom.RunReaction(() => shown.Add(isMuted()));

        muted = true;
        Assert.False(isMuted());
        Atom.ForceUpdate(isMuted);
        reaction.Dispose();

        Assert.Equal(new[] { false, true }, shown);
    }

    [Fact]
    public void PullAtomPassesWritesAndTheCacheToItsSourceAndPullsAgainWhenWhatItReadChanges()
    {
        var stored = Atom.Value(1);
        var requests = new List<string>();
        // Each pull records whether a written value was passed and the cached value. The first
        // read pulls with neither. Changing stored pulls again with cache 1, and the write of 9
        // arrives with cache 2 and becomes 90.
        var atom = Atom.New<int>(next =>
        {
            requests.Add(next.hasValue + "/" + (next.hasCache ? next.cache.ToString() : "-"));
            return next.hasValue ? next.value * 10 : stored.value;
        });
        var seen = new List<int>();
        var reaction = Atom.RunReaction(() => seen.Add(atom.value));

        stored.value = 2;
        atom.value = 9;
        Assert.Equal(90, atom.value);
        reaction.Dispose();

        Assert.Equal(new[] { 1, 2, 90 }, seen);
        Assert.Equal(new[] { "False/-", "False/1", "True/2" }, requests);
        // With no value written, GetValueOrDefault falls back to 7.
        Assert.Equal(7, Atom.New(new AtomPullWithRequest<int>(next => next.GetValueOrDefault(7))).value);
    }
}
