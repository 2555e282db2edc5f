using System;
using System.Collections;
using System.Collections.Generic;
using ScreenFaderComponents;
using ScreenFaderComponents.Actions;
using ScreenFaderComponents.Enumerators;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Screen fader kept across scenes. FadeIn, LoadLevel and FadeOut queue FaderTasks that run one
/// after another, so Fader.Instance.FadeIn(t).LoadLevel(name).FadeOut(t) covers the screen, loads
/// the scene and uncovers it. Fades run on unscaled time and the cover is drawn in OnGUI.
/// </summary>
public abstract class Fader : MonoBehaviour
{
    #region Instance
    private static Fader instance;

    /// <summary>
    /// The shared fader, made through DefaultFaderFactory on a new object kept across scenes.
    /// </summary>
    public static Fader Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("Fader");
                DontDestroyOnLoad(go);
                instance = new DefaultFaderFactory().CreateFader(go);
            }

            return instance;
        }
    }
    #endregion

    #region Tasks
    /// <summary>
    /// Opacity of the cover: 0 clear, 1 fully covered.
    /// </summary>
    protected float alpha;

    private readonly Queue<FaderTask> tasks = new Queue<FaderTask>();
    private bool running;

    public Fader FadeIn(float time)
    {
        return AddTask(new FaderTask { State = FadeState.In, Time = time, action = new CoverFadingAction(this, FadeDirection.In, time) });
    }

    public Fader FadeOut(float time)
    {
        return AddTask(new FaderTask { State = FadeState.Out, Time = time, action = new CoverFadingAction(this, FadeDirection.Out, time) });
    }

    public Fader LoadLevel(string name)
    {
        return AddTask(new FaderTask { State = FadeState.None, pAction = new LoadLevelAction(), pActionParameters = new object[] { name } });
    }

    private Fader AddTask(FaderTask task)
    {
        tasks.Enqueue(task);
        if (!running)
        {
            running = true;
            StartCoroutine(RunTasks());
        }

        return this;
    }

    /// <summary>
    /// Runs each task's actions, one task after another.
    /// </summary>
    private IEnumerator RunTasks()
    {
        while (tasks.Count > 0)
        {
            FaderTask task = tasks.Dequeue();
            if (task.action != null)
            {
                yield return StartCoroutine(RunStep(task.action.Execute()));
            }
            if (task.pAction != null)
            {
                yield return StartCoroutine(RunStep(task.pAction.Execute(task.pActionParameters)));
            }
        }

        running = false;
    }

    /// <summary>
    /// Runs one step through FaderCoroutine; a step that fails is logged and the queue goes on.
    /// </summary>
    private IEnumerator RunStep(IEnumerator step)
    {
        FaderCoroutine runner = new FaderCoroutine();
        runner.coroutine = StartCoroutine(runner.IntCoroutine(step));
        yield return runner.coroutine;
        try
        {
            // Completed throws the step's failure again, if it had one.
            _ = runner.Completed;
        }
        catch (Exception ex)
        {
            Debug.LogError("Fader step failed: " + ex.Message);
        }
    }

    /// <summary>
    /// Moves the cover's alpha from 0 to 1 (In) or back (Out).
    /// </summary>
    private class CoverFadingAction : GameObjectFadingAction
    {
        private readonly Fader fader;

        public CoverFadingAction(Fader fader, FadeDirection direction, float time)
        {
            this.fader = fader;
            this.direction = direction;
            this.time = time;
        }

        protected override void Apply(float value)
        {
            fader.alpha = value;
        }
    }

    private class LoadLevelAction : IParametrizedAction
    {
        public IEnumerator Execute(object[] parameters)
        {
            SceneManager.LoadScene((string)parameters[0]);
            yield return null;
        }
    }
    #endregion

    #region Drawing
    private Texture2D blank;

    /// <summary>
    /// A plain texture, drawn tinted black, for faders with no texture of their own.
    /// </summary>
    protected Texture Blank
    {
        get
        {
            if (blank == null)
            {
                blank = new Texture2D(1, 1) { name = "ScreenFaderCover" };
            }

            return blank;
        }
    }

    protected void OnGUI()
    {
        if (alpha > 0f)
        {
            Color previous = GUI.color;
            DrawCover(alpha);
            GUI.color = previous;
        }
    }

    /// <summary>
    /// Draws the cover at the given opacity.
    /// </summary>
    protected abstract void DrawCover(float alpha);

    /// <summary>
    /// Draws texture over rect at the given opacity; with no texture, draws black.
    /// </summary>
    protected void DrawTexture(Rect rect, Texture texture, float opacity)
    {
        GUI.color = texture != null ? new Color(1f, 1f, 1f, opacity) : new Color(0f, 0f, 0f, opacity);
        GUI.DrawTexture(rect, texture != null ? texture : Blank);
    }
    #endregion
}
