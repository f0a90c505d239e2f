namespace Assets.All_Scripts
{
    /// <summary>
    /// Settings and flags shared by the scenes' scripts.
    /// </summary>
    public static class GlobalVariables
    {
        public static bool is_exit_or_reload = false;
        public static bool sound = true;
        public static bool music = true;
        public static bool is_music_paused = false;
        public static int background_id = 0;
        public static int deaths_from_first_enemy_count = 0;
    }
}
