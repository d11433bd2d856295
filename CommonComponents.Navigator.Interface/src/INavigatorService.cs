namespace CommonComponents.Navigator
{
    /// <summary>Общий интерфейс клиентского и серверного навигатора.</summary>
    public interface INavigatorService
    {
    }
}
