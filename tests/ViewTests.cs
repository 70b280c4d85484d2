/*
 * Tests view-layer pieces against the Host frame clock, which each test resets first. The pieces
 * are atom-driven re-rendering, GameObject pooling, frame-clocked tweens, the contrast image
 * effect, keyed view mapping, the joystick, the chapter tip sprite, the PvP game prefab and the
 * nickname label. Private serialized fields are set through UnityScope.SetField, and private
 * members are reached by reflection. Scenes are built directly from GameObjects or from prefabs
 * loaded out of Resources.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.game;
using Assets.game.views.game;
using Assets.game.views.levelsMap;
using Assets.game.views.levelsMap.chapters;
using D001Tests;
using DraneTro.Arch.View;
using DraneTro.Arch.View.Mappers;
using DraneTro.Async;
using DraneTro.Pools;
using DraneTro.Tweens;
using GetOverIt.Character;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[Collection("Unity")]
public class ViewTests
{
    /// <summary>
    /// Counts Render calls and copies the model atom's value. Reading model.value inside Render is
    /// the dependency that decides when Render runs again.
    /// </summary>
    public class CounterView : UIView<IAtom<int>>
    {
        public int renders;
        public int shown;

        protected override void Render()
        {
            renders++;
            shown = model.value;
        }
    }

    /// <summary>
    /// Adds nothing to ViewModel beyond passing the key on; the mapper test matches views by that
    /// key.
    /// </summary>
    public class Item : ViewModel
    {
        public Item(string key) : base(key) { }
    }

    public class ItemView : KeyedUIView<Item> { }

    [Fact]
    public void RenderRunsAgainOnlyWhenAnAtomItReadChanges()
    {
        Host.Reset();
        var read = Atom.Value(1);
        var other = Atom.Value(1);
        var view = new GameObject("view").AddComponent<CounterView>();

        // Assigning the model renders once. A change to an atom the view never read does not
        // render it again.
        view.model = read;
        other.value = 2;
        Assert.Equal(1, view.renders);

        // Changing the atom it read renders at once, with no frame needed, giving 2 renders
        // showing 7.
        read.value = 7;
        Assert.Equal(2, view.renders);
        Assert.Equal(7, view.shown);

        // A reset view no longer follows the atom.
        view.ResetModel();
        read.value = 8;
        Assert.Equal(2, view.renders);
    }

    [Fact]
    public void PoolHandsBackARecycledInstanceOfTheSamePrefab()
    {
        Host.Reset();
        var prefab = new GameObject("prefab");
        // The object is created without a parent. Recycling deactivates it instead of destroying
        // it, so it stays in the pool for the same prefab.
        var first = GameObjectPool.Instantiate(prefab, null, false);
        GameObjectPool.Recycle(first, false);
        Assert.False(first.activeSelf);

        // The pool hands back the very same object and activates it again.
        var second = GameObjectPool.Instantiate(prefab, null, false);
        Assert.Same(first, second);
        Assert.True(second.activeSelf);
    }

    [Fact]
    public void TweensReachTheirEndOnTheFrameClockOrAtOnceOnComplete()
    {
        Host.Reset();
        var go = new GameObject("tweened");
        float a = 0, b = 0;
        var completed = 0;

        // Runs from 0 to 10 over 0.5 seconds with QuadEaseOut. One frame leaves the value strictly
        // inside the range; running 0.5 seconds more lands on exactly 10 and completes the future.
        var running = Tween.fromTo(0, 10, 0.5f, Easings.QuadEaseOut, v => a = v);
        var done = go.StartTweenAsFuture(running);
        Host.Frame();
        Assert.InRange(a, 0.01f, 9.99f);
        Assert.False(done.isDone);
        Host.Run(0.5f);
        Assert.Equal(10, a);
        Assert.True(done.isDone);

        // A sequence of two 5-second tweens, taking b from 0 to 3 and then from 3 to 4.
        var jumped = Tween.sequence(Tween.fromTo(0, 3, 5, null, v => b = v), Tween.fromTo(3, 4, 5, null, v => b = v));
        jumped.externComplete = () => completed++;
        go.StartTween(jumped);
        Host.Frame();
        // After one frame, Complete jumps to the last tween's end value of 4 and calls
        // externComplete exactly once.
        jumped.Complete();
        Assert.Equal(4, b);
        Assert.Equal(1, completed);
    }

    [Fact]
    public void ContrastEffectBlitsThroughAMaterialFromItsShaderWithTheContrastSet()
    {
        Host.Reset();
        var effect = new GameObject("camera").AddComponent<ContrastEffect>();
        // The shader is loaded from Resources and placed in the private field that the effect
        // reads.
        UnityScope.SetField(effect, "m_contrastShader", Resources.Load<Shader>("Contrast"));
        var flags = BindingFlags.Instance | BindingFlags.NonPublic;
        // OnRenderImage is called with null source and destination textures. The material is read
        // afterwards, so it exists once that call has run and carries a _Contrast of 1.5.
        typeof(ContrastEffect).GetMethod("OnRenderImage", flags).Invoke(effect, new object[] { null, null });
        var material = (Material)typeof(ContrastEffect).GetField("m_contrastMaterial", flags).GetValue(effect);
        Assert.Equal(1.5f, material.GetFloat("_Contrast"));
    }

    [Fact]
    public void MapperKeepsTheViewOfAKeyAndPoolsTheViewsOfDroppedKeys()
    {
        Host.Reset();
        var prefab = new GameObject("item prefab").AddComponent<ItemView>();
        var parent = new GameObject("parent").transform;
        // Every model maps to the same prefab, and the views are placed under parent.
        var mapper = new PooledKeyedViewMapper(m => prefab, parent, false);

        IView<IHasKey> a = null, b = null;
        mapper.Render(new IHasKey[] { new Item("a"), new Item("b") }, (view, m) =>
        {
            if (m.key == "a") a = view; else b = view;
        });

        var b2 = new Item("b");
        IView<IHasKey> bAgain = null, c = null;
        // The second pass keeps key "b" with a new model instance, drops "a" and adds "c".
        mapper.Render(new IHasKey[] { b2, new Item("c") }, (view, m) =>
        {
            if (m.key == "b") bAgain = view; else c = view;
        });

        // Views are matched by key, not by model instance: "b" keeps its view, and that view now
        // holds the new model.
        Assert.Same(b, bAgain);
        Assert.Same(b2, bAgain.model);
        // The view of the dropped key "a" went back to the pool and came out again for "c".
        Assert.Same(a, c);
        // Only two children exist, so no third view was created for "c".
        Assert.Equal(2, parent.childCount);
    }

    [Fact]
    public void JoystickReleaseCentresTheStickAndReportsAZeroMove()
    {
        Host.Reset();
        var go = new GameObject("joystick");
        // The object stays inactive while its private references are set. Unity only wakes the
        // component on activation, so it starts up with those references in place.
        go.SetActive(false);
        var view = go.AddComponent<GameJoystickView>();
        UnityScope.SetField(view, "joystickArea", new GameObject("area").AddComponent<RectTransform>());
        UnityScope.SetField(view, "joystickBG", new GameObject("bg").AddComponent<Image>());
        var stick = new GameObject("stick").AddComponent<Image>();
        UnityScope.SetField(view, "joystick", stick);
        go.SetActive(true);
        var moves = new List<Vector2>();
        // Each move the view reports is appended to the list.
        view.model = new GameJoystickViewModel(moves.Add);

        view.OnPointerDown(new PointerEventData(null));
        // Dragging 30 units along x from the press reports a non-zero move.
        view.OnDrag(new PointerEventData(null) { position = new Vector2(30f, 0f) });
        Assert.NotEqual(Vector2.zero, moves.Last());
        // Releasing reports a zero move and puts the stick back at its anchored origin.
        view.OnPointerUp(new PointerEventData(null));
        Assert.Equal(Vector2.zero, moves.Last());
        Assert.Equal(Vector2.zero, stick.rectTransform.anchoredPosition);
    }

    [Fact]
    public void AChapterNumberEndingInZeroShowsTheLastTipSprite()
    {
        Host.Reset();
        var view = Object.Instantiate(Resources.Load<GameObject>(Defines.UI.LevelsMap_RevealedChapter)).GetComponent<LM_RevealedChapterView>();
        // The chapter is keyed "chapter_10" with the number text "10" and an empty item
        // collection. The test expects the tip image to show the last sprite in iconForTips.
        view.model = new LMRevealedChapter(Key.Of("chapter_10"), new LMChapterHeader(Atom.Value("10"), Atom.Value("Ten")), new CollectionViewModel(() => new IHasKey[0]), true);
        Assert.Same(view.iconForTips.Last(), view.icon_tip.sprite);
    }

    [Fact]
    public void APvpGameViewWithoutAModelRunsItsFramesWithoutErrors()
    {
        Host.Reset();
        var errors = new List<string>();
        // Only messages logged as exceptions are collected. The handler is removed in finally, so
        // a throwing Instantiate does not leave it attached for later tests.
        Application.LogCallback onLog = (condition, stack, type) => { if (type == LogType.Exception) errors.Add(condition); };
        Application.logMessageReceived += onLog;
        try
        {
            // The prefab gets no model, and one frame runs its per-frame code.
            Object.Instantiate(Resources.Load<GameObject>(Defines.UI.PvpGame));
            Host.Frame();
        }
        finally
        {
            Application.logMessageReceived -= onLog;
        }
        Assert.Empty(errors);
    }

    [Fact]
    public void ANickNameLabelComesBackWhenItsTargetIsActiveAgain()
    {
        Host.Reset();
        var view = new GameObject("message").AddComponent<MessageView>();
        var label = new GameObject("label").AddComponent<TextMeshProUGUI>();
        label.transform.SetParent(view.transform);
        // The label is a child of the view and is set as its private label. UpdateView then
        // follows the player's transform and shows the name "Bob".
        UnityScope.SetField(view, "_label", label);
        var target = new GameObject("player");
        view.UpdateView(target.transform, "Bob");

        // After each frame, the label's active state follows the target's: it is hidden while the
        // player is inactive and shown again once the player is active.
        target.SetActive(false);
        Host.Frame();
        Assert.False(label.gameObject.activeSelf);
        target.SetActive(true);
        Host.Frame();
        Assert.True(label.gameObject.activeSelf);
    }
}
