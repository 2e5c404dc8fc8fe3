/*
 * Builds one daily-task row under a given parent and reports the points it adds. ShowDailyTask
 * stores the static and dynamic task records, fills the labels through InitUI, and returns the
 * task's point value only when progress has reached the target, otherwise 0. The same test,
 * dyDailyTask.progress >= stDailyTask.progress, decides the colours and the done marker.
 */
using Beebyte.Obfuscator;
using UnityEngine;

[Skip]
public class DailyTaskCtrl : BaseUI
{
    private StDailyTask stDailyTask;
    private DyDailyTask dyDailyTask;

    /// <summary>
    /// The caller can add up the return values to get the points earned across all rows.
    /// </summary>
    public static int ShowDailyTask(GameObject parent, StDailyTask _stDailyTask, DyDailyTask _dyDailyTask)
    {
        var obj = NGUITools.AddChild(parent, Resources.Load<GameObject>("UI/MainGame/DailyTaskCtrl"));
        var script = obj.GetComponent<DailyTaskCtrl>();
        script.name = "DailyTaskCtrl";
        script.stDailyTask = _stDailyTask;
        script.dyDailyTask = _dyDailyTask;
        script.InitUI();
        if (script.dyDailyTask.progress >= script.stDailyTask.progress)
        {
            return script.stDailyTask.point;
        }
        else
        {
            return 0;
        }
    }

    private void InitUI()
    {
        this["point"].Set(stDailyTask.point);
        // Completed rows are tinted yellow (1, 0.929, 0) and unfinished rows white.
        this["point"].target.GetComponent<UILabel>().color = dyDailyTask.progress >= stDailyTask.progress ? new Color(1f, 0.92941177f, 0f) : Color.white;
        this["title"].Set(stDailyTask.desc);
        this["title"].target.GetComponent<UILabel>().color = dyDailyTask.progress >= stDailyTask.progress ? new Color(1f, 0.92941177f, 0f) : Color.white;
        // Displayed progress is capped at the target: progress 7 against a target of 5 shows 5/5.
        this["progress"].Set(dyDailyTask.progress >= stDailyTask.progress ? stDailyTask.progress + "/" + stDailyTask.progress : dyDailyTask.progress + "/" + stDailyTask.progress);
        this["progress"].target.GetComponent<UILabel>().color = dyDailyTask.progress >= stDailyTask.progress ? new Color(1f, 0.92941177f, 0f) : Color.white;
        this["done"].target.gameObject.SetActive(dyDailyTask.progress >= stDailyTask.progress);
    }
}
