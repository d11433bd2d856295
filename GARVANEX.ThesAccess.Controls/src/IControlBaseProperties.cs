/*
 * Settings a control needs to query a classifier: named configuration, classifier name, fields to
 * fetch, filters, sort orders and display fields.
 */
using System.Collections.Generic;
using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess.Controls {
  public interface IControlBaseProperties {
    string NamedConfig { get; set; }
    string ClassifierName { get; set; }
    ICollection<string> FetchFields { get; set; }
    ICollection<IFilter> Filters { get; set; }
    ICollection<ISortOrder> Sorts { get; set; }
    ICollection<ControlDisplayField> DisplayFields { get; set; }
  }
}
