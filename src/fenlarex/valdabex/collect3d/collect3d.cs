// MusicDanceButton names this namespace and uses nothing from it.
namespace fenlarex.valdabex.collect3d
{
}
