/*
 * Logs a store view each time the form is enabled for a non-premium player; the close handler
 * hides it.
 */
using UnityEngine;
using ui;
public class DialogPremium : Form
{
    private void OnEnable() {
        if (!Persistence.isPremium()){            
            Analytics.showStore();
        }

    }
    public void OnClickBuy(){
    }
    public void OnClickFechar(){
        hide();
    }

}
