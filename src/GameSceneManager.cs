/*
 * Uses GameSceneManagerBase unchanged; Host turns on its scene debugging flag.
 */
using LorvaTor;

public class GameSceneManager : GameSceneManagerBase
{
}
