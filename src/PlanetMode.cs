public enum PlanetMode
{
	sinus,
	striped,
	perlin
}
