// Stand-in for Save Game Free (BayatGames.SaveGameFree and its Examples): the game's scripts only name the
// namespaces in usings.
namespace BayatGames.SaveGameFree
{
}

namespace BayatGames.SaveGameFree.Examples
{
}
