/*
 * Stand-in for Futile's node tree (not a renderer: it draws nothing): nodes with position, scale,
 * anchors and visibility, containers that keep their children in drawing order, sprites by element
 * name, labels whose text rectangle is measured from the text, and buttons with a label, a click
 * sound and SignalRelease.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FNode
{
    internal Action updateHandler;

    public float x;
    public float y;
    public float scale = 1f;
    public bool isVisible = true;

    public FContainer container { get; internal set; }

    internal bool IsOnStage
    {
        get { return this == Futile.stage || (container != null && container.IsOnStage); }
    }

    /// <summary>Called every step while the node is on the stage.</summary>
    public void ListenForUpdate(Action handler)
    {
        updateHandler = handler;
    }

    public void MoveToBack()
    {
        if (container != null)
        {
            container.MoveToBack(this);
        }
    }
}

public class FContainer : FNode
{
    private readonly List<FNode> childNodes = new List<FNode>();

    /// <summary>The children in drawing order, the last on top.</summary>
    public IReadOnlyList<FNode> children
    {
        get { return childNodes; }
    }

    public void AddChild(FNode node)
    {
        if (node.container != null)
        {
            node.container.RemoveChild(node);
        }

        childNodes.Add(node);
        node.container = this;
    }

    public void RemoveChild(FNode node)
    {
        if (node != null && childNodes.Remove(node))
        {
            node.container = null;
        }
    }

    internal void MoveToBack(FNode node)
    {
        childNodes.Remove(node);
        childNodes.Insert(0, node);
    }

    /// <summary>This node and those below it in drawing order, the visible ones alone when asked.</summary>
    public IEnumerable<FNode> VisitAll(bool visibleOnly)
    {
        if (visibleOnly && !isVisible)
        {
            yield break;
        }

        yield return this;
        foreach (var child in childNodes.ToList())
        {
            var childContainer = child as FContainer;
            if (childContainer != null)
            {
                foreach (var node in childContainer.VisitAll(visibleOnly))
                {
                    yield return node;
                }
            }
            else if (!visibleOnly || child.isVisible)
            {
                yield return child;
            }
        }
    }
}

public class FStage : FContainer
{
    public int layer;
}

public class FFacetElementNode : FNode
{
    public float anchorX = 0.5f;
    public float anchorY = 0.5f;
}

public class FSprite : FFacetElementNode
{
    public FSprite(string elementName)
    {
        this.elementName = elementName;
    }

    /// <summary>A sprite that fills the screen.</summary>
    public FSprite(string elementName, bool fillsScreen) : this(elementName)
    {
        if (fillsScreen)
        {
            width = Futile.screen.width;
            height = Futile.screen.height;
        }
    }

    public string elementName { get; private set; }

    public float width { get; set; }

    public float height { get; set; }
}

public class FLabel : FFacetElementNode
{
    /// <summary>The measure of one letter and one line, in points, at scale 1.</summary>
    private const float LetterWidth = 10f;
    private const float LineHeight = 20f;

    public FLabel(string fontName, string text)
    {
        this.fontName = fontName;
        this.text = text;
    }

    public string fontName { get; private set; }

    public string text { get; set; }

    public Color color { get; set; }

    public Rect textRect
    {
        get
        {
            var lines = (text ?? string.Empty).Split('\n');
            var width = lines.Max(l => l.Length) * LetterWidth * scale;
            var height = lines.Length * LineHeight * scale;
            return new Rect(-width * anchorX, -height * anchorY, width, height);
        }
    }
}

public class FButton : FContainer
{
    public FButton(string upElementName, string downElementName, string clickSoundName)
        : this(upElementName, downElementName, downElementName, clickSoundName)
    {
    }

    public FButton(string upElementName, string downElementName, string overElementName, string clickSoundName)
    {
        this.upElementName = upElementName;
        this.downElementName = downElementName;
        this.overElementName = overElementName;
        this.clickSoundName = clickSoundName;
        isEnabled = true;
        anchorX = 0.5f;
        anchorY = 0.5f;
    }

    public event Action<FButton> SignalRelease;

    public string upElementName { get; private set; }

    public string downElementName { get; private set; }

    public string overElementName { get; private set; }

    public string clickSoundName { get; private set; }

    public FLabel label { get; private set; }

    public bool isEnabled { get; set; }

    public float anchorX { get; set; }

    public float anchorY { get; set; }

    /// <summary>The area that takes taps: the label's, the button's art being blank here.</summary>
    public Rect hitRect
    {
        get { return label == null ? new Rect() : label.textRect; }
    }

    public FLabel AddLabel(string fontName, string text, Color color)
    {
        return AddLabel(fontName, text, color, 0f);
    }

    public FLabel AddLabel(string fontName, string text, Color color, float offsetY)
    {
        label = new FLabel(fontName, text) { color = color, y = offsetY };
        AddChild(label);
        return label;
    }

    internal void Release()
    {
        var handler = SignalRelease;
        if (handler != null)
        {
            handler(this);
        }
    }
}
