/*
 * Builds one page of level buttons and later applies saved progress to them. build creates one
 * button per level id, locks it, tints it for the world and wires each click to open the level or
 * show a locked message. load must come after build, since it finds the buttons by level id. A
 * saved level stays locked only if the player is not premium.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using Object = UnityEngine.Object;

public class PageUI : MonoBehaviour
{
    private List<ButtonLevelUI> buttonsLevelUI = new List<ButtonLevelUI>();
    public int index;
    public RectTransform levelsContainer;
    public ButtonLevelUI prefabButtonLevelUI;

    private void Awake()
    {
        
    }

    public void build(GameManager.Worlds world, int[] levels)
    {
        for(int i = 0; i < levels.Length; i++)
        {
            var iLevel = Object.Instantiate(prefabButtonLevelUI.gameObject, 
            Vector2.zero, Quaternion.identity).GetComponent<ButtonLevelUI>();

            iLevel.setLevel(levels[i]);
            // The id is held in a local declared inside the loop, so each click closure opens its
            // own level.
            var indexLevel = iLevel.getIdLevel();
                        
            iLevel.GetComponent<Button>().onClick.AddListener( () => {
                // The lock state is read at click time, so a later load changes what a click does.
                if(!iLevel.isLocked())
                {
                    FormManager.instance.levelForm.OnClickLevel(world,indexLevel);        
                }else
                {
                    showMessageLevelLocked();
                }        
            });
            
            iLevel.Lock();
            iLevel.setColorBg(GameManager.instance.getColorWorldUI(world));
            iLevel.transform.SetParent(levelsContainer, false);
            buttonsLevelUI.Add(iLevel);
        }

    }

    private void showMessageLevelLocked(){
        string msg = Translator.Translator.instance().translate("msgLevelLocked");
        FormManager.instance.getDialog().showDialog(msg);
    }

    public void load(List<Persistence.Level> levels)
    {
        for(var i = 0; i < levels.Count; i++)
        {
            Persistence.Level level = levels[i];            
            
            // Find returns null when no button has this id, so every saved level needs a button
            // from build.
            var btnLevel = buttonsLevelUI.Find(f => f.getIdLevel() == level.id);            
            btnLevel.setStars(level.strs);
            if(level.lkd && !Persistence.isPremium())
            {
                btnLevel.Lock();
            }else
            {
                btnLevel.UnLock();
            }
        }
    }

    public List<ButtonLevelUI> getButtonsLevelUi()
    {
        return buttonsLevelUI;
    }

}
