/// <summary>
/// The airports, each named as its scene. Kingston Jamaica, the free one, is 0.
/// </summary>
public enum Airport
{
	KingstonJamaica, TorontoIsland, RockyMountain, LaGuardia, Vancouver, Castlegar, LosAngeles, Boston, Seattle, Gibraltar, SanDiego, Dallas
}
