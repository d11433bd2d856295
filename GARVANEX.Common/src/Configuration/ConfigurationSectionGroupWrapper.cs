using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace GARVANEX.Common.Configuration
{
    /// <summary>
    /// Содержит группу разделов конфигурации в виде объекта, из которого можно удобным
    /// образом получать информацию о подгруппах или разделах.
    /// </summary>
    /// <typeparam name="TGroup">Тип группы разделов конфигурации.</typeparam>
    /// <remarks>
    /// Термины <em>section</em> и <em>section group</em> переводятся как <em>раздел</em>
    /// и <em>группа разделов</em>, соответственно.
    /// </remarks>
    public class ConfigurationSectionGroupWrapper<TGroup>
        where TGroup : ConfigurationSectionGroup
    {
        /// <summary>
        /// The wrapped group is set only in the constructor, and every later lookup reads its
        /// SectionGroups and Sections.
        /// </summary>
        private TGroup _group;
        /// <summary>
        /// Stays false until CheckLoad has filled both lists; it is set last so that a load which
        /// throws leaves the wrapper unloaded.
        /// </summary>
        private bool _loaded;
        private List<ConfigurationSectionGroupWrapper<ConfigurationSectionGroup>> _groupWrappers;
        private List<ConfigurationSection> _sections;

        /// <summary>
        /// Возвращает объект, который был указан при создании текущего экземпляра.
        /// </summary>
        public TGroup Group
        {
            get { return _group; }
        }
        /// <summary>
        /// Guards the one-time load so that concurrent first calls do not build the lists twice.
        /// </summary>
        object _load_lock = new object();

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="ConfigurationSectionGroupWrapper{TGroup}"/>.
        /// </summary>
        /// <param name="group">Группа разделов конфигурации.</param>
        public ConfigurationSectionGroupWrapper(TGroup group)
        {
            _group = group;
        }

        /// <summary>
        /// Возвращает подгруппу разделов среди подгрупп текущей группы, которая удовлетворяет указанному условию.
        /// Метод выбрасывает исключение <see cref="InvalidOperationException"/>, если искомый объект список
        /// найденных групп является пустым или содержит несколько объектов.
        /// </summary>
        /// <typeparam name="TSubGroup">Тип подгруппы.</typeparam>
        /// <param name="predicate">Условие, которому должна удовлетворять искомая группа.</param>
        /// <returns>Объект найденной группы разделов конфигурации.</returns>
        public TSubGroup GetGroup<TSubGroup>(Predicate<TSubGroup> predicate)
            where TSubGroup : ConfigurationSectionGroup
        {
            // Single throws when there is no match or more than one, so use TryGetGroup when a
            // miss is expected.
            return GetGroupList<TSubGroup>(predicate).Single()._group;
        }
        /// <summary>
        /// Возвращает список подгрупп разделов среди подгрупп текущей группы, удовлетворяющих указанному условию.
        /// </summary>
        /// <typeparam name="TSubGroup">Тип подгрупп.</typeparam>
        /// <param name="predicate">Условие, которому должны удовлетворять искомые группы.</param>
        /// <returns>Список групп разделов конфигурации.</returns>
        public IList<ConfigurationSectionGroupWrapper<TSubGroup>> GetGroupList<TSubGroup>(Predicate<TSubGroup> predicate)
            where TSubGroup : ConfigurationSectionGroup
        {
            CheckLoad();
            // Filters by runtime type first, so groups of other types never reach the predicate
            // and the cast in the predicate cannot yield null.
            IEnumerable<ConfigurationSectionGroupWrapper<ConfigurationSectionGroup>> res = _groupWrappers.Where(wrapper => wrapper._group is TSubGroup);
            // A null predicate means no extra filter: every subgroup of the requested type is
            // returned.
            if (predicate != null)
                res = res.Where(w => predicate(w._group as TSubGroup));
            // Each match gets a fresh wrapper, so the subgroup's own contents load lazily the
            // first time that new wrapper is queried.
            return res.Select(w => new ConfigurationSectionGroupWrapper<TSubGroup>(w._group as TSubGroup)).ToList();
        }
        /// <summary>
        /// Пытается вернуть подгруппу разделов среди подгрупп текущей группы, удовлетворяющую указанному условию.
        /// </summary>
        /// <typeparam name="TSubGroup">Тип подгрупп.</typeparam>
        /// <param name="predicate">Условие, которому должны удовлетворять искомая группа.</param>
        /// <param name="group">Группа разделов конфигурации.</param>
        /// <returns><c>true</c>, если группа разделов найдена, <c>false</c> - иначе.</returns>
        public bool TryGetGroup<TSubGroup>(Predicate<TSubGroup> predicate, out TSubGroup group)
            where TSubGroup : ConfigurationSectionGroup
        {
            // Both no match and several matches give false with a null group, so this method never
            // tells the two cases apart.
            IList<ConfigurationSectionGroupWrapper<TSubGroup>> items = GetGroupList<TSubGroup>(predicate);
            if (items.Count == 1)
                group = items.First().Group;
            else
                group = null;
            return group != null;
        }

        /// <summary>
        /// Возвращает раздел среди разделов текущей группы, который удовлетворяет указанному условию.
        /// Метод выбрасывает исключение <see cref="InvalidOperationException"/>, если искомый объект список
        /// найденных групп является пустым или содержит несколько объектов.
        /// </summary>
        /// <typeparam name="TSection">Тип раздела.</typeparam>
        /// <param name="predicate">Условие, которому должен удовлетворять искомый раздел.</param>
        /// <returns>Объект найденной группы разделов конфигурации.</returns>
        public TSection GetSection<TSection>(Predicate<TSection> predicate)
            where TSection : ConfigurationSection
        {
            // Throws InvalidOperationException on zero or on several matches, in the same way as
            // GetGroup.
            return GetSectionList<TSection>(predicate).Single();
        }
        /// <summary>
        /// Возвращает список разделов среди разделов текущей группы, удовлетворяющих указанному условию.
        /// </summary>
        /// <typeparam name="TSection">Тип подгрупп.</typeparam>
        /// <param name="predicate">Условие, которому должны удовлетворять искомые разделы.</param>
        /// <returns>Список групп разделов конфигурации.</returns>
        public IList<TSection> GetSectionList<TSection>(Predicate<TSection> predicate)
            where TSection : ConfigurationSection
        {
            CheckLoad();
            // OfType drops sections of other types and any null entries before the predicate runs.
            IEnumerable<TSection> res = _sections.OfType<TSection>();
            if (predicate != null)
                res = res.Where(section => predicate(section));
            return res.ToList();
        }
        /// <summary>
        /// Пытается вернуть раздел среди разделов текущей группы, удовлетворяющую указанному условию.
        /// </summary>
        /// <typeparam name="TSection">Тип раздела.</typeparam>
        /// <param name="predicate">Условие, которому должны удовлетворять искомый раздел.</param>
        /// <param name="section">Раздел конфигурации.</param>
        /// <returns><c>true</c>, если группа разделов найдена, <c>false</c> - иначе.</returns>
        public bool TryGetSection<TSection>(Predicate<TSection> predicate, out TSection section)
            where TSection : ConfigurationSection
        {
            // Returns false both when nothing matches and when the match is ambiguous.
            IList<TSection> items = GetSectionList<TSection>(predicate);
            if (items.Count == 1)
                section = items.First();
            else
                section = null;
            return section != null;
        }

        /// <summary>
        /// The debugger steps over this method, so errors raised during the load show up at the
        /// calling public method.
        /// </summary>
        /// <summary>
        /// Mono reports a section (group) whose type's assembly is missing by this message alone, with no
        /// nested errors (its Errors is not implemented): such an entry is left out as well.
        /// </summary>
        private static bool IsMissingTypeOnMono(ConfigurationErrorsException ex)
        {
            return Type.GetType("Mono.Runtime") != null && ex.InnerException == null
                && ex.BareMessage.StartsWith("Type '") && ex.BareMessage.EndsWith("' not found.");
        }

        [DebuggerStepThrough]
        private void CheckLoad()
        {
            // Double-checked locking: the outer check avoids taking the lock once loading has
            // finished.
            if (!_loaded)
            {
                lock (_load_lock)
                {
                    if (!_loaded)
                    {
                        _groupWrappers = new List<ConfigurationSectionGroupWrapper<ConfigurationSectionGroup>>();
                        // The count is read on every pass, and reading an item by index can throw
                        // when its configuration cannot be loaded.
                        for (int i = 0; i < _group.SectionGroups.Count; i++)
                        {
                            try
                            {
                                ConfigurationSectionGroup sectionGroup = _group.SectionGroups[i];
                                _groupWrappers.Add(new ConfigurationSectionGroupWrapper<ConfigurationSectionGroup>(sectionGroup));
                            }
                            catch (ConfigurationErrorsException ex)
                            {
                                // Only a failure whose first nested ConfigurationErrorsException
                                // wraps a FileNotFoundException is skipped; that subgroup is
                                // simply left out and any other error is rethrown.
                                bool skip = IsMissingTypeOnMono(ex);
                                if (!skip && ex.Errors.Count > 0)
                                {
                                    ConfigurationErrorsException itemEx =
                                        ex.Errors.OfType<ConfigurationErrorsException>().FirstOrDefault();
                                    if (itemEx != null && itemEx.InnerException is FileNotFoundException)
                                        skip = true;
                                }
                                // A rethrow here leaves _loaded false, so the next call tries the
                                // whole load again.
                                if (!skip)
                                    throw;
                            }
                        }
                        _sections = new List<ConfigurationSection>();
                        // Sections use the same rule: an entry whose file is missing is left out,
                        // and any other error aborts the load.
                        for (int i = 0; i < _group.Sections.Count; i++)
                        {
                            try
                            {
                                ConfigurationSection section = _group.Sections[i];
                                _sections.Add(section);
                            }
                            catch (ConfigurationErrorsException ex)
                            {
                                bool skip = IsMissingTypeOnMono(ex);
                                if (!skip && ex.Errors.Count > 0)
                                {
                                    ConfigurationErrorsException itemEx =
                                        ex.Errors.OfType<ConfigurationErrorsException>().FirstOrDefault();
                                    if (itemEx != null && itemEx.InnerException is FileNotFoundException)
                                        skip = true;
                                }
                                if (!skip)
                                    throw;
                            }
                        }
                        // Set only after both lists are complete, so other threads never see a
                        // half-built state marked as loaded.
                        _loaded = true;
                    }
                }
            }
        }
    }
}
