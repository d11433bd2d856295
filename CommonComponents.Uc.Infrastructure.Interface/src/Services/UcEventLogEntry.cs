namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CommonComponents.Shared;

/// <summary>
/// Дополнительная информация об ошибке.
/// </summary>
public sealed class UcEventLogEntry
{
  /// <summary>
  /// Показывать ли сообщение пользователю.
  /// </summary>
  public bool ShowMessage {get; set;}

  /// <summary>
  /// Окно, которое породило сообщение.
  /// </summary>
  public string WindowName { get; set; }

  /// <summary>
  /// Экземпляр подсистемы, породивший сообщение протоколирования.
  /// </summary>
  public string ApplicationInstance { get; set; }
  
  /// <summary>
  /// Функция ПО, которую выполняет подсистема.
  /// </summary>
  public string ApplicationFunction { get; set; }
  
  /// <summary>
  /// Источник.
  /// </summary>
  public string DataSource {get; set;}
  
  /// <summary>
  /// Тип записи.
  /// </summary>
  public EventLogEntryType EntryType {get; set;}

  /// <summary>
  /// Уровень записи о событии.
  /// </summary>
  public EventLogEntryLevel EntryLevel { get; set; }
  
  /// <summary>
  /// Категория.
  /// </summary>
  public string Category {get; set;}
  
  /// <summary>
  /// Описание.
  /// </summary>
  public string Description {get; set;}
  
  /// <summary>
  /// Параметры.
  /// </summary>
  public List<UcEventLogEntryParameter> Parameters {get; set;}
  
  /// <summary>
  /// Записывает параметры.
  /// </summary>
  /// <param name="p">Параметры в виде пар имя и значение.</param>
  public void AddParameters( params UcEventLogEntryParameter[] p)
  {
    // The list is created on first use. A null array passed as p throws from AddRange.
    this.Parameters = this.Parameters??new List<UcEventLogEntryParameter>();
    this.Parameters.AddRange(p);
  }

  /// <summary>
  /// Записывает параметры, извлекая из контекста.
  /// </summary>
  /// <param name="context">Контекст, из которого извлекаются параметры.</param>
  /// <param name="items">Элементы, нужные для записи.</param>
  public void AddParameters(IDataContext context, params string[] items)
  {
    if(context == null)
      throw new ArgumentNullException("context");

    if(items == null)
      throw new ArgumentNullException("items");

    // The capacity is only a size hint, and an existing list is kept.
    this.Parameters = this.Parameters ?? new List<UcEventLogEntryParameter>(items.Length + 2);
    DataContextHelper helper = new DataContextHelper(context);
    IDataContextItem item;
    foreach (string name in items)
    {
      // Null names and names that TryGetItem does not find are skipped without error. Values are
      // formatted with "{0}", so a null value becomes an empty string.
      if(name != null)
      {
        if(helper.TryGetItem(name, out item))
        {
          this.Parameters.Add(new UcEventLogEntryParameter{Name = name, Value = string.Format("{0}", item.ItemValue)});
        }
      }
    }
  }
}
}
