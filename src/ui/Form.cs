namespace ui
{
    /// <summary>
    /// A screen whose object is active exactly while it shows.
    /// </summary>
    public class Form : MenuUI
    {
        public override void show()
        {
            base.show();
            gameObject.SetActive(true);
        }

        public override void hide()
        {
            base.hide();
            gameObject.SetActive(false);
        }
    }
}
