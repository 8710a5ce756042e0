using UnityEngine.UI;
using ui;

/// <summary>
/// The congratulation banner over the report.
/// </summary>
public class CongratsForm : Form
{
    public Text txtCongrats;

    public void show(string text)
    {
        txtCongrats.text = text;
        show();
    }
}
