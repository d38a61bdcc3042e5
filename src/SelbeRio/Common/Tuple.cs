/*
 * Mutable pair whose two values sit in the public fields First and Second.
 */
namespace SelbeRio.Common
{
public class Tuple<T1,T2>
{
    public T1 First;
    public T2 Second;

    public Tuple(T1 first, T2 second)
    {
        this.First = first;
        this.Second = second;
    }
}
}
