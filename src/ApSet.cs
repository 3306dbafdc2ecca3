/*
 * Hold the current race event and series as shared static state.
 */
namespace RLC3{
internal static class ApSet{
	public static RaceEvent RE;
	public static Series SE=new Series();
}
}
