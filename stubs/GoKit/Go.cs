/*
 * Stand-in for GoKit, the tween library: Go.to runs a TweenConfig on its target in the engine's
 * scaled time, taking named float properties or fields to their end values (absolute or relative)
 * after a delay, over a number of iterations (-1 for ever, ping-pong or restarting), then calls
 * onComplete after the last. The ease type is kept; values move linearly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public enum EaseType
{
    BackIn,
    BackEaseOut,
    CircOut
}

public enum LoopType
{
    RestartFromBeginning,
    PingPong
}

public static class Go
{
    private static readonly List<Tween> tweens = new List<Tween>();
    private static GoUpdater updater;

    public static Tween to(object target, float duration, TweenConfig config)
    {
        if (updater == null)
        {
            // A fresh engine world: the tweens of the old one go with it.
            tweens.Clear();
            updater = new GameObject("Go").AddComponent<GoUpdater>();
        }

        var tween = new Tween(target, duration, config);
        tweens.Add(tween);
        return tween;
    }

    internal static void Update(float deltaTime)
    {
        foreach (var tween in tweens.ToList())
        {
            if (tween.Advance(deltaTime))
            {
                tweens.Remove(tween);
            }
        }
    }
}

public class GoUpdater : MonoBehaviour
{
    private void Update()
    {
        Go.Update(Time.deltaTime);
    }
}

public class TweenConfig
{
    internal readonly List<KeyValuePair<string, float>> properties = new List<KeyValuePair<string, float>>();
    internal readonly HashSet<string> relativeProperties = new HashSet<string>();
    internal float delay;
    internal int iterations = 1;
    internal LoopType loopType;
    internal Action<Tween> onCompleteHandler;

    public EaseType easeType { get; private set; }

    public TweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
    {
        properties.Add(new KeyValuePair<string, float>(propertyName, endValue));
        if (isRelative)
        {
            relativeProperties.Add(propertyName);
        }

        return this;
    }

    public TweenConfig setDelay(float seconds)
    {
        delay = seconds;
        return this;
    }

    public TweenConfig setEaseType(EaseType type)
    {
        easeType = type;
        return this;
    }

    public TweenConfig setIterations(int count, LoopType type)
    {
        iterations = count;
        loopType = type;
        return this;
    }

    public TweenConfig onComplete(Action<Tween> handler)
    {
        onCompleteHandler = handler;
        return this;
    }
}

public class Tween
{
    private readonly TweenConfig config;
    private readonly float duration;
    private float elapsed;
    private float[] startValues;

    internal Tween(object target, float duration, TweenConfig config)
    {
        this.target = target;
        this.duration = duration;
        this.config = config;
    }

    public object target { get; private set; }

    /// <summary>Moves the tween on; true once it has completed.</summary>
    internal bool Advance(float deltaTime)
    {
        elapsed += deltaTime;
        var running = elapsed - config.delay;
        if (running < 0f)
        {
            return false;
        }

        if (startValues == null)
        {
            startValues = config.properties.Select(p => Convert.ToSingle(Member(p.Key, null))).ToArray();
        }

        var iteration = duration > 0f ? (int)(running / duration) : config.iterations;
        var isComplete = config.iterations >= 0 && iteration >= config.iterations;
        var fraction = isComplete ? 1f : (running - iteration * duration) / duration;
        if (config.loopType == LoopType.PingPong && (isComplete ? config.iterations - 1 : iteration) % 2 == 1)
        {
            fraction = 1f - fraction;
        }

        for (int i = 0; i < startValues.Length; i++)
        {
            var property = config.properties[i];
            var end = config.relativeProperties.Contains(property.Key) ? startValues[i] + property.Value : property.Value;
            Member(property.Key, startValues[i] + (end - startValues[i]) * fraction);
        }

        if (isComplete && config.onCompleteHandler != null)
        {
            config.onCompleteHandler(this);
        }

        return isComplete;
    }

    /// <summary>Reads the named property or field of the target, and writes it when given a value.</summary>
    private object Member(string name, float? value)
    {
        var property = target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
        if (property != null)
        {
            if (value.HasValue)
            {
                property.SetValue(target, value.Value);
            }

            return property.GetValue(target);
        }

        var field = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public);
        if (value.HasValue)
        {
            field.SetValue(target, value.Value);
        }

        return field.GetValue(target);
    }
}
