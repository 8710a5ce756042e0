using UnityEngine;

/// <summary>
/// Holds the screens and switches between them; the menu shows first.
/// </summary>
public class FormManager : MonoBehaviour
{
    public static FormManager instance;

    public MenuInicialForm menu;
    public WorldsForm worldsForm;
    public LevelForm levelForm;
    public ReportForm reportForm;
    public Dialog dialog;
    public DialogPremium dialogPremium;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        menu.show();
    }

    public Dialog getDialog()
    {
        return dialog;
    }

    public DialogPremium getDialogPremium()
    {
        return dialogPremium;
    }

    /// <summary>
    /// The report is left up, as ReportForm's next-level button expects.
    /// </summary>
    public void showWorlds()
    {
        menu.hide();
        levelForm.hide();
        worldsForm.show();
    }

    public void OnLevelCompleted(GameManager.MatchInfo info)
    {
        reportForm.show(info);
    }
}
