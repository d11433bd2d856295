/*
 * Holds the settings of a classifier query for a control and runs it. The copy constructor takes
 * names, lists and the service from another instance. LookUp checks that Service, NamedConfig and
 * ClassifierName are set, builds a Request from the lists and passes it with the named
 * configuration to the service, so Service must be assigned before LookUp or copying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess.Controls {
  [Serializable]
  public class ThessAccessProperties : IControlBaseProperties {
    private const char fieldsSeparator = ';';
    private IClassifierService _service = null;
    private string _namedConfig = "";
    private string _classifierName = "";
    private List<string> _fetchFields = new List<string>();
    private List<ISortOrder> _sorts = new List<ISortOrder>();
    private List<IFilter> _filters = new List<IFilter>();
    private List<ControlDisplayField> _displayFields = new List<ControlDisplayField>();

    public ThessAccessProperties() : base() { }

    /// <summary>
    /// Конструктор копирует заходные значения из исходного объекта</br>
    /// source         - объект-источник начальных значений
    /// </summary>
    /// <param name="source"></param>
    public ThessAccessProperties(ThessAccessProperties source) {
      // A source without a service is refused with ArgumentException, so every copy has a service.
      if (source == null) {
        throw new ArgumentNullException("source");
      }
      if (source.Service == null) {
        throw new ArgumentException("В управляющий элемент не передан сервис доступа к кэшированным данным справочной информации.");
      }
      _namedConfig = source._namedConfig;
      _classifierName = source._classifierName;
      _fetchFields.Clear();
      // Each list is rebuilt with the same items, so later adds or removes on the source's lists
      // do not change this copy; the service instance is shared.
      foreach (string fetchField in source._fetchFields) {
        _fetchFields.Add(fetchField);
      }
      _displayFields.Clear();
      foreach (ControlDisplayField displayField in source._displayFields) {
        _displayFields.Add(displayField);
      }
      _filters.Clear();
      foreach (IFilter filter in source._filters) {
        _filters.Add(filter);
      }
      _sorts.Clear();
      foreach (ISortOrder sort in source._sorts) {
        _sorts.Add(sort);
      }
      _service = source._service;
    }

    #region Реализация IControlBaseProperties
    [System.ComponentModel.Browsable(false)]
    public string NamedConfig { get { return _namedConfig; } set { _namedConfig = value; } }

    [System.ComponentModel.Browsable(false)]
    public string ClassifierName { get { return _classifierName; } set { _classifierName = value; } }

    /// <summary>
    /// The getter returns the live list while the setter stores a copy; unlike Sorts and Filters a
    /// null value is not accepted, because ToList throws ArgumentNullException.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public ICollection<string> FetchFields { get { return _fetchFields; } set { _fetchFields = value.ToList<string>(); } }

    [System.ComponentModel.Browsable(false)]
    public ICollection<ISortOrder> Sorts {
      get { return _sorts; }
      set {
        // Null is stored as is, and Clear and LookUp skip a null list.
        if (value == null) {
          _sorts = null;
        } else {
          _sorts = value.ToList<ISortOrder>();
        }
      }
    }

    [System.ComponentModel.Browsable(false)]
    public ICollection<IFilter> Filters {
      get { return _filters; }
      set {
        // Same rule as Sorts: null stays null.
        if (value == null) {
          _filters = null;
        } else {
          _filters = value.ToList<IFilter>();
        }
      }
    }
    [System.ComponentModel.Browsable(false)]
    public ICollection<ControlDisplayField> DisplayFields {
      get { return _displayFields; }
      set {
        // Null or empty becomes a new empty list, so this getter never returns null.
        if (value == null || value.Count == 0) {
          _displayFields = new List<ControlDisplayField>();
        } else {
          _displayFields = value.ToList<ControlDisplayField>();
        }
      }
    }
    #endregion

    /// <summary>
    /// Resets both names to empty and empties the lists in place, so collections already handed out
    /// by the getters are emptied too; null lists stay null and Service is kept.
    /// </summary>
    public void Clear() {
      _namedConfig = string.Empty;
      _classifierName = string.Empty;

      if (_fetchFields != null) {
        _fetchFields.Clear();
      }
      if (_sorts != null) {
        _sorts.Clear();
      }
      if (_filters != null) {
        _filters.Clear();
      }
      if (_displayFields != null) {
        _displayFields.Clear();
      }
    }

    /// <summary>Сервис предоставляющий доступ к кэшированным данным справочной информации</summary>
    [System.ComponentModel.Browsable(false)]
    public IClassifierService Service {
      get { return _service; }
      set {
        // Service can be replaced but not cleared; it starts as null, which LookUp checks for.
        if (value == null) {
          throw new ArgumentNullException("Service");
        }
        _service = value;
      }
    }

    /// <summary>
    /// Получить результат выборки справочника
    /// </summary>
    /// <returns></returns>
    public IFetch<IDataItem> LookUp() {
      if (_service == null) {
        throw new InvalidOperationException("В управляющий элемент не передан сервис доступа к кэшированным данным справочной информации.");
      }
      if (string.IsNullOrEmpty(_namedConfig)) {
        throw new InvalidOperationException("Не указано наименование применяемой конфигурации.");
      }
      if (string.IsNullOrEmpty(_classifierName)) {
        throw new InvalidOperationException("Не указано наименование классификатора.");
      }

      // The request is built for ClassifierName; null lists are skipped and the others are added
      // in list order.
      Request request = new Request(_classifierName);
      if (_fetchFields != null) {
        request.AddFetchField(_fetchFields);
      }
      if (_filters != null) {
        foreach (IFilter fltr in _filters) {
          // Each filter is passed through Utils.ConvertToSerializableFilter before it is added.
          request.AddFilter(GARVANEX.ThesAccess.Utils.ConvertToSerializableFilter(fltr));
        }
      }
      if (this.Sorts != null) {
        foreach (ISortOrder srt in this.Sorts) {
          // A new SortOrder is made from each entry's property name and direction, so the request
          // holds its own sort objects.
          request.AddSort(new SortOrder(srt.PropertyName, srt.Direction));
        }
      }
      // The named configuration goes along with the request, and the service's result is returned
      // unchanged.
      return _service.LookUp(request, NamedConfig);
    }
  }
}
