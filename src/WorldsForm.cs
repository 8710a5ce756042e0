using System;
using ui;

/// <summary>
/// The world tiles: stars earned and needed for each world. A world opens with premium or once the
/// player's stars over all worlds reach its need.
/// </summary>
public class WorldsForm : Form
{
    public WorldUI[] worlds;

    public override void show()
    {
        // Shown first: a tile's Awake locks it, so a refresh before the tiles wake would be undone.
        base.show();
        refresh();
    }

    public void refresh()
    {
        int totalStars = 0;
        foreach (GameManager.Worlds world in Enum.GetValues(typeof(GameManager.Worlds)))
        {
            totalStars += getStars(world);
        }

        foreach (WorldUI tile in worlds)
        {
            int needed = GameManager.instance.getStarsNeedToUnlock(tile.world);
            tile.setStarsNeededToUnlock(needed);
            tile.setStars(getStars(tile.world), GameManager.instance.getLevelsTotalCountWorld(tile.world) * 3);

            if (Persistence.isPremium() || totalStars >= needed)
            {
                tile.unlockWorld();
            }
            else
            {
                tile.lockWorld();
            }
        }
    }

    public void OnClickWorld(WorldUI tile)
    {
        if (tile.isLocked())
        {
            FormManager.instance.getDialog().showDialog(Translator.Translator.instance().translate("msgWorldLocked"));
            return;
        }

        hide();
        FormManager.instance.levelForm.show(tile.world);
    }

    private int getStars(GameManager.Worlds world)
    {
        Persistence.Levels levels = Persistence.loadWorld((int)world);
        return levels != null ? levels.starsCount() : 0;
    }
}
