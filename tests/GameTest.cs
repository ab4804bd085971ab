/*
 * Each test constructor resets the game's writable static fields to one snapshot shared by all
 * tests, resets input, sends console output into Output and starts the host, and Dispose puts the
 * console back. The helpers drive the game only through Host.Execute commands, then read state by
 * searching the scene, by walking the controller chain or, for private fields, by reflection.
 * Parallel runs are turned off because every test shares this static engine and console state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using RSG;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine with the game's static state as it was at start, opens
/// the load scene as the example does, and drives the game with the example's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    static Dictionary<FieldInfo, object> initialStatics;
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        var fields = typeof(GameController).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.DeclaringType.ContainsGenericParameters);
        // The snapshot is taken only by the first test built, so every later test is put back to
        // the values seen before any test ran; constants, readonly fields and fields of open
        // generic types are left out since they can't be set or read this way.
        initialStatics ??= fields.ToDictionary(f => f, f => f.GetValue(null));
        foreach (var (field, value) in initialStatics) field.SetValue(null, value);
        InputSystem.Reset();
        // Debug output in these stubs goes to the console, so log lines land in Output for
        // assertions.
        Console.SetOut(Output);
        Host.Start(TestLaunchMode);
    }

    public void Dispose() => Console.SetOut(console);

    protected virtual bool TestLaunchMode => false;

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Execute(command);
    }

    protected static void ToGarage() => Do("wait 1.5", "click acceptButton", "wait 1");

    protected static void ToStageSelection()
    {
        ToGarage();
        Do("click selectButton");
    }

    protected static void ToFlight()
    {
        ToStageSelection();
        Do("click Warehouse", "click Mode_01", "wait 0.5", "click skipButton", "wait 3.5");
    }

    /// <summary>
    /// FindObjectsOfType skips inactive objects, so a name counts as active only when its object is
    /// active in the hierarchy.
    /// </summary>
    protected static bool Active(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.name == name);

    protected static string Text(string name) => Host.Find<Text>(name).text;

    protected static GameController GameController => UnityEngine.Object.FindObjectOfType<GameController>();
    protected static Game Game => GameController.game;
    protected static Play Play => Game.level.play;
    protected static DroneController Drone => LevelController.Instance.CurrentDroneController;

    protected static State CurrentState(StateMachine machine) =>
        (State)typeof(StateMachine).GetField("currentState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(machine);

    /// <summary>Steps frames until the promise settles, then gives its value or throws its error.</summary>
    protected static T Await<T>(Promise<T> promise)
    {
        // At most ten frames are stepped; a promise still pending after that fails the assertion
        // below.
        for (int i = 0; i < 10 && promise.CurState == PromiseState.Pending; i++) Engine.Step();
        T value = default;
        Exception error = null;
        // The promise has settled by now, so these handlers run at once and fill value or error
        // before the check.
        promise.Then(v => { value = v; }).Catch(e => error = e);
        Assert.NotEqual(PromiseState.Pending, promise.CurState);
        if (error != null) throw error;
        return value;
    }

    protected static int Balance() => Await(CurrencyService.GetCurrency(CurrencyCode.CO)).value;
}
