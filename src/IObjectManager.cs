/// <summary>
/// Generic contract to initialise a manager, then create and destroy objects.
/// </summary>
interface IObjectManager<T>
{
    void Init();
    T Creat();
    void DestoryObject(T obj);
}
