/*
 * Title-screen states; the start button moves Title to CheckDelSaveData or ReadyNewGame.
 */
namespace Dorvimex.Title
{
    public enum TitleState
    {
        Title,
        CheckDelSaveData,
        ReadyNewGame
    }
}
