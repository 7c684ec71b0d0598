public static class Level
{
    // Enemigos vivos en la sala actual del jugador
    public static int EnemyCount;
}
