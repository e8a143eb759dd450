/*
 * Factory contracts that build a TResult from zero to five typed arguments. They are declared in
 * the System namespace, so any file importing System can use them.
 */
namespace System
{
    public interface IFactory<TResult>
    {
        TResult Create();
    }

    /// <summary>
    /// The generic overloads differ only in the number of values passed to Create, from one up to
    /// five.
    /// </summary>
    public interface IFactory<T, TResult>
    {
        TResult Create(T value);
    }

    public interface IFactory<T1, T2, TResult>
    {
        TResult Create(T1 value1, T2 value2);
    }

    public interface IFactory<T1, T2, T3, TResult>
    {
        TResult Create(T1 value1, T2 value2, T3 value3);
    }

    public interface IFactory<T1, T2, T3, T4, TResult>
    {
        TResult Create(T1 value1, T2 value2, T3 value3, T4 value4);
    }

    public interface IFactory<T1, T2, T3, T4, T5, TResult>
    {
        TResult Create(T1 value1, T2 value2, T3 value3, T4 value4, T5 value5);
    }
}
