/*
 * Looks up Active Directory user data by SID or account name and copies selected attributes into a
 * UserInfo. It turns any accepted name form into an LDAP distinguished name with the ADSI
 * NameTranslate COM object, then opens a DirectoryEntry for that name. Level, UFNS and IFNS come
 * from numeric OUs in the distinguished name. The single-user lookups are cached for five minutes,
 * with names and SIDs under separate key prefixes. While a debugger is attached at construction,
 * an XML file can map a SID to another account for lookups. Name and group lists are expanded into
 * user SIDs or UserInfo objects.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Xml;
using ActiveDs;
using CommonComponents.Configuration;
using CommonComponents.GenericHost;
using GARVANEX.Common.Extensions;
using GARVANEX.Common.Utils;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;

namespace CommonComponents.Directory
{
    public class UserInfoService : IUserInfoService
    {
        /// <summary>
        /// The value is read with Boolean.Parse in the constructor, so only true or false (any
        /// letter case) is accepted; any other text throws and the service cannot be constructed.
        /// </summary>
        private const string AppSetting_UseLogonServer = "UserInfoService.UseLogonServer";
        /// <summary>
        /// Name of the Enterprise Library cache manager; each cached lookup fetches it from
        /// CacheFactory by this name.
        /// </summary>
        private const string CacheManagerName = "CommonComponents.Directory.UserInfoService";
        /// <summary>
        /// Name keys are the prefix plus the name exactly as passed, so different spellings of one
        /// account get separate cache entries.
        /// </summary>
        private const string UserInfoCacheItemByNamePrefix = "CommonComponents.Directory.UserInfo_Name_";
        /// <summary>
        /// A separate SID prefix keeps SID entries from colliding with name entries in the same
        /// cache.
        /// </summary>
        private const string UserInfoCacheItemBySIDPrefix = "CommonComponents.Directory.UserInfo_SID_";

        /// <summary>
        /// Set once in the constructor and true only if a debugger was attached then; both mapping
        /// branches check it together with their own flag.
        /// </summary>
        private bool _mappingEnabled;
        // SID -> имя подставляемого пользователя
        private Dictionary<string, string> _sid_to_userName;
        /// <summary>
        /// When true, the domain controller named in the LOGONSERVER variable is used both to
        /// initialise NameTranslate and in the LDAP path.
        /// </summary>
        private bool _useLogonServer;

        public UserInfoService()
        {
            // Ordinal ignore-case matching lets SID strings match whatever the letter case of
            // their prefix.
            _sid_to_userName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            // Загрузить LoginTranslator, если подключен отладчик
            if (Debugger.IsAttached)
            {
                _mappingEnabled = true;

                // The mapping file is probed in the application base directory; if it is absent,
                // mapping stays enabled but the dictionary is empty, so every lookup takes the
                // normal path.
                string probePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DebugUserMappings.xml");
                if (File.Exists(probePath))
                {
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, loading the file does not fetch external resources that
                    // the XML refers to.
                    doc.XmlResolver = null;
                    doc.Load(probePath);

                    // Each User element pairs a login account with an fns id; the id is resolved
                    // to a login through the FnsUser elements under /LoginTranslator/Fns.
                    XmlNodeList nodes = doc.SelectNodes("/LoginTranslator/TI-Systems/User");
                    if (nodes != null)
                    {
                        // Stores SIDs already translated for this file, so a login listed several
                        // times is translated once.
                        Dictionary<string, string> tisAccountToSid = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                        foreach (XmlNode node in nodes)
                        {
                            XmlAttribute loginAttribute = node.Attributes["login"];
                            if (loginAttribute == null || String.IsNullOrEmpty(loginAttribute.Value))
                            {
                                // A missing or empty attribute aborts the whole constructor, so a
                                // malformed mapping file stops the service from being created
                                // while debugging.
                                throw new InvalidOperationException("Атрибут login должен быть задан");
                            }
                            string tisAccount = loginAttribute.Value;

                            XmlAttribute fnsAttribute = node.Attributes["fns"];
                            if (fnsAttribute == null || String.IsNullOrEmpty(fnsAttribute.Value))
                            {
                                throw new InvalidOperationException("Атрибут fns должен быть задан");
                            }
                            string fnsUserID = fnsAttribute.Value;

                            // Finds the FnsUser whose id attribute equals the fns value and reads
                            // its login attribute; if ids repeat, SelectSingleNode returns the
                            // first match.
                            XmlNode fnsLoginNode = doc.SelectSingleNode("/LoginTranslator/Fns/FnsUser[@id='" + fnsUserID + "']/@login");
                            if (fnsLoginNode == null || String.IsNullOrEmpty(fnsLoginNode.Value))
                            {
                                throw new InvalidOperationException("Не найден fns-аккаунт c ID=" + fnsUserID);
                            }
                            string fnsUser = fnsLoginNode.Value;

                            string userSID;
                            if (!tisAccountToSid.TryGetValue(tisAccount, out userSID))
                            {
                                NTAccount ntAccount = new NTAccount(tisAccount);
                                // Translate throws IdentityNotMappedException when the login
                                // cannot be resolved, which also aborts construction.
                                SecurityIdentifier sid = (SecurityIdentifier)ntAccount.Translate(typeof(SecurityIdentifier));
                                userSID = sid.ToString();

                                tisAccountToSid[tisAccount] = userSID;
                            }

                            // Keyed by the SID of the login account, so a later User element for
                            // the same login replaces the earlier mapping.
                            _sid_to_userName[userSID] = fnsUser;
                        }
                    }
                }
            }
            else
            {
                // Without a debugger the mapping file is never read, even if it exists.
                _mappingEnabled = false;
            }

            // Stays false when the configuration section or the key cannot be found.
            _useLogonServer = false;
            {
                AppSettingsSection section;
                if (Host.Services.Get<IConfigurationDataService>().TryGetSection(ProfileInfo.Default, out section))
                {
                    KeyValueConfigurationElement element = section.Settings[AppSetting_UseLogonServer];
                    if (element != null)
                    {
                        // A non-boolean value throws FormatException here.
                        _useLogonServer = Boolean.Parse(element.Value);
                    }
                }
            }
        }

        UserInfo IUserInfoService.GetCurrentUserInfo()
        {
            return GetCurrentUserInfo();
        }

        /// <summary>
        /// Interface callers always get caching and debug mapping; the overloads with false flags
        /// are used only by other methods of this class.
        /// </summary>
        UserInfo IUserInfoService.GetUserInfoByPrincipalName(string userName)
        {
            return GetUserInfoByPrincipalName(userName, true, true);
        }

        UserInfo IUserInfoService.GetUserInfoBySID(string sid)
        {
            return GetUserInfoBySID(sid, true, true);
        }

        /// <summary>
        /// Forwards to the private overloads, which do all the work.
        /// </summary>
        IList<string> IUserInfoService.ResolveToSID(IEnumerable<string> namesOrSids)
        {
            return ResolveToSID(namesOrSids);
        }

        IList<UserInfo> IUserInfoService.ResolveToUserInfo(IEnumerable<string> namesOrSids)
        {
            return ResolveToUserInfo(namesOrSids);
        }

        /// <summary>
        /// Возвращает информацию о текущем пользователе
        /// </summary>
        /// <returns>Данные текущего пользователя</returns>
        private UserInfo GetCurrentUserInfo()
        {
            // The identity comes from the thread's current principal, not the process account, so
            // it reflects whatever principal is set on this thread; non-Windows identities are
            // rejected.
            WindowsIdentity wi = Thread.CurrentPrincipal.Identity as WindowsIdentity;
            if (wi == null || !wi.IsAuthenticated)
            {
                throw new InvalidOperationException("Текущая учетная запись не найдена или пользователь не аутентифицирован");
            }

            string sid = wi.User.ToString();
            // Going through the SID path lets the debug mapping replace the current user.
            return GetUserInfoBySID(sid, true, true);
        }

        /// <summary>
        /// Steps run in this order: cache check, then debug mapping, then a directory lookup. Only
        /// a result found in the directory is cached.
        /// </summary>
        private UserInfo GetUserInfoBySID(string sid, bool cache, bool performMappingIfEnabled)
        {
            if (string.IsNullOrEmpty(sid))
            {
                throw new ArgumentNullException("sid");
            }

            CacheManager cacheManager = null;
            string cacheItemKey = null;
            UserInfo result = null;

            if (cache)
            {
                cacheManager = CacheFactory.GetCacheManager(CacheManagerName);
                cacheItemKey = UserInfoCacheItemBySIDPrefix + sid;

                // A miss returns null; the cached value can't be null because every stored result
                // is a new UserInfo.
                result = (UserInfo)cacheManager.GetData(cacheItemKey);
                if (result != null)
                {
                    return result;
                }
            }

            string userName;
            if (_mappingEnabled && performMappingIfEnabled)
            {
                if (_sid_to_userName.TryGetValue(sid, out userName))
                {
                    // The mapped name is looked up with caching and mapping off, so mappings do
                    // not chain and the substituted result is never stored under this SID.
                    return GetUserInfoByPrincipalName(userName, false, false);
                }
            }

            // The SID string itself is given to NameTranslate, which accepts it as an unknown-type
            // name.
            DirectoryEntry entry = GetDirectoryEntry(sid);
            result = GetUserInfoByDirectoryEntry(entry);

            if (cache)
            {
                // Absolute expiry five minutes after insertion; later reads do not extend it.
                cacheManager.Add(cacheItemKey, result, CacheItemPriority.Normal, null, new AbsoluteTime(new TimeSpan(0, 5, 0)));
            }

            return result;
        }

        /// <summary>
        /// In mapping mode the name goes to NTAccount, and in every case to NameTranslate with
        /// unknown type, so it must be in a form both of them accept.
        /// </summary>
        private UserInfo GetUserInfoByPrincipalName(string userName, bool cache, bool performMappingIfEnabled)
        {
            if (string.IsNullOrEmpty(userName))
            {
                throw new ArgumentNullException("userName");
            }

            CacheManager cacheManager = null;
            string cacheItemKey = null;
            UserInfo result = null;

            if (cache)
            {
                cacheManager = CacheFactory.GetCacheManager(CacheManagerName);
                cacheItemKey = UserInfoCacheItemByNamePrefix + userName;

                result = (UserInfo)cacheManager.GetData(cacheItemKey);
                if (result != null)
                {
                    return result;
                }
            }

            DirectoryEntry entry;

            // The name is turned into a SID first, so a mapping file keyed by SID also applies to
            // name lookups; a name NTAccount cannot resolve throws here.
            if (_mappingEnabled && performMappingIfEnabled != false)
            {
                NTAccount ntAccount = new NTAccount(userName);
                SecurityIdentifier sid = (SecurityIdentifier)ntAccount.Translate(typeof(SecurityIdentifier));
                string strSid = sid.ToString();

                string login;
                if (_sid_to_userName.TryGetValue(strSid, out login))
                {
                    // Отменить кэширование, чтобы если выключили режим отладки, то работало по-старому
                    cache = false;

                    // Для тестовой БД подставить имя из файла DebugUserMappings.xml
                    entry = GetDirectoryEntry(login);
                }
                else
                {
                    // No mapping for this SID: normal lookup, still cached under the given name.
                    entry = GetDirectoryEntry(userName);
                }
            }
            else
            {
                entry = GetDirectoryEntry(userName);
            }

            result = GetUserInfoByDirectoryEntry(entry);

            if (cache)
            {
                // Stored under the name as passed, not under the resolved SID.
                cacheManager.Add(cacheItemKey, result, CacheItemPriority.Normal, null, new AbsoluteTime(new TimeSpan(0, 5, 0)));
            }

            return result;
        }

        private DirectoryEntry GetDirectoryEntry(string userNameOrSID)
        {
            if (String.IsNullOrEmpty(userNameOrSID))
            {
                throw new ArgumentNullException("userName");
            }

            string ldap;

            // Преобразовать в тот формат, что принимает AD
            IADsNameTranslate newTranslator = CreateTranslator();
            // The finally block releases the COM object even when Set or Get throws for a name
            // that cannot be resolved.
            try
            {
                // Задать имя пользователя в любом формате
                newTranslator.Set((int)ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_UNKNOWN, userNameOrSID);

                // Вывести его в формате LDAP
                ldap = newTranslator.Get((int)ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_1779);
            }
            finally
            {
                Marshal.ReleaseComObject(newTranslator);
            }

            string dcToUse = null;
            if (_useLogonServer)
            {
                // LOGONSERVER normally looks like \\NAME; trimming the backslashes leaves the
                // server name, and a missing variable gives an empty string, which falls back to
                // serverless binding.
                dcToUse = (Environment.GetEnvironmentVariable("LOGONSERVER") ?? String.Empty).Trim(new char[] { '\\' });
            }

            string path;
            if (!String.IsNullOrEmpty(dcToUse))
            {
                // Binds to the same controller that NameTranslate was initialised with.
                path = "LDAP://" + dcToUse + "/" + ldap;
            }
            else
            {
                // Serverless binding lets ADSI choose a domain controller.
                path = "LDAP://" + ldap;
            }

            // DirectoryEntry binds lazily, so an unreachable server or bad path shows up only when
            // GetUserInfoByDirectoryEntry reads its properties.
            DirectoryEntry entry = new DirectoryEntry(path);
            return entry;
        }

        /// <summary>
        /// Создает переводчик имени пользователя
        /// </summary>
        /// <returns>Переводчик имени пользователя</returns>
        /// <remarks>
        /// Пример использования NameTranslate: http://msdn.microsoft.com/en-us/library/aa772262.aspx
        /// </remarks>
        private IADsNameTranslate CreateTranslator()
        {
            // Uses the same LOGONSERVER rule as GetDirectoryEntry, so name translation and binding
            // go to the same controller.
            string dcToUse = null;
            if (_useLogonServer)
            {
                dcToUse = (Environment.GetEnvironmentVariable("LOGONSERVER") ?? String.Empty).Trim(new char[] { '\\' });
            }

            // The caller owns the returned COM object and must release it; all three callers do so
            // with Marshal.ReleaseComObject in a finally block.
            NameTranslateClass translator = new NameTranslateClass();

            // Если явно задан сервер, к которому надо обращаться, то использовать его...
            if (!String.IsNullOrEmpty(dcToUse))
            {
                // Инициализация переводчика. Когда ADS_NAME_INITTYPE_SERVER, то accountName должен быть задан
                translator.Init((int)ADS_NAME_INITTYPE_ENUM.ADS_NAME_INITTYPE_SERVER, dcToUse);
            }
            else
            {   // ... иначе выбрать сервер автоматически
                // Initialising against the global catalog lets names from any domain in the forest
                // be translated.
                translator.Init((int)ADS_NAME_INITTYPE_ENUM.ADS_NAME_INITTYPE_GC, null);
            }

            return translator;
        }

        /// <summary>
        /// Возвращает разделенные по нормативным атрибутам фоивышников значения свойств объекта в каталоге
        /// </summary>
        /// <param name="entry">Коллекция свойств объекта в каталоге</param>
        /// <returns>UserInfo</returns>
        private UserInfo GetUserInfoByDirectoryEntry(DirectoryEntry entry)
        {
            // Every string starts empty and Level starts at 0, so attributes missing from the
            // entry give empty strings rather than nulls.
            UserInfo userInfo = new UserInfo
            {
                Department = String.Empty,
                Description = String.Empty,
                DisplayName = String.Empty,
                FirstName = String.Empty,
                IFNS = String.Empty,
                LastName = String.Empty,
                Level = 0,
                LogonName = String.Empty,
                ObjectSID = String.Empty,
                Phone = String.Empty,
                StreetAddress = String.Empty,
                UFNS = String.Empty,
                UserPrincipalName = String.Empty,
            };

            string distinguishedName = String.Empty;
            // Enumerating the properties is what binds the entry; only the attribute names handled
            // below are copied, and all others are ignored.
            entry.Properties.As<PropertyValueCollection>().ForAll(pvc =>
                {
                    switch (pvc.PropertyName)
                    {
                        case "objectSid":
                            // The binary objectSid is converted to its S-1-... string form.
                            userInfo.ObjectSID = new SecurityIdentifier((byte[])pvc.Value, 0).ToString();
                            break;

                        case "objectGUID":
                            // objectGUID is read but deliberately not copied.
                            break;

                        case "distinguishedName":
                            // Kept in a local variable only, as input for TryFindOU.
                            distinguishedName = (string)pvc.Value ?? String.Empty;
                            break;

                        case "userPrincipalName":
                            userInfo.UserPrincipalName = (string)pvc.Value ?? String.Empty;
                            break;

                        case "sn":
                            userInfo.LastName = (string)pvc.Value ?? String.Empty;
                            break;

                        case "givenName":
                            userInfo.FirstName = (string)pvc.Value ?? String.Empty;
                            break;

                        case "displayName":
                            userInfo.DisplayName = (string)pvc.Value ?? String.Empty;
                            break;

                        case "description":
                            userInfo.Description = (string)pvc.Value ?? String.Empty;
                            break;

                        case "sAMAccountName":
                            userInfo.LogonName = (string)pvc.Value ?? String.Empty;
                            break;

                        case "department":
                            userInfo.Department = (string)pvc.Value ?? String.Empty;
                            break;

                        case "telephoneNumber":
                            userInfo.Phone = (string)pvc.Value ?? String.Empty;
                            break;

                        case "streetAddress":
                            userInfo.StreetAddress = (string)pvc.Value ?? String.Empty;
                            break;
                    }
                });

            Level level;
            string ufns;
            string ifns;
            // If no ufns OU is found, Level stays 0 and UFNS and IFNS stay empty.
            if (TryFindOU(distinguishedName, out level, out ufns, out ifns))
            {
                userInfo.Level = level;
                userInfo.UFNS = ufns;
                userInfo.IFNS = ifns;
            }

            return userInfo;
        }

        /// <summary>
        /// Example: CN=User,OU=ifns7701,OU=ufns77,DC=corp,DC=local is reversed to DC=local,
        /// DC=corp, OU=ufns77, OU=ifns7701, CN=User. The ufns search matches at index 2, giving
        /// "77" and index 3. The ifns search from index 3 gives "7701", so Level is IFNS.
        /// </summary>
        private bool TryFindOU(string distinguishedName, out Level level, out string ufns, out string ifns)
        {
            level = 0;
            ufns = String.Empty;
            ifns = String.Empty;

            // Полное имя содержится в свойстве объекта distinguishedName

            // Разделить его по слагаемым
            string[] dnParts = distinguishedName.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            // Нормативные значения сгруппированы по OU - поэтому в первую очередь составить список OU сотрудника
            // Для этого перевернуть полное имя задом наперед
            Array.Reverse(dnParts);

            // Предполагается, что каталог имеет несколько конечных OU, их имена нельзя предсказать,
            // так что их приходится игнорировать

            int index = 0;

            // Первым должен найтись UFNS
            string ufnsOU;
            // The index is passed by ref so the ifns search resumes after the ufns OU.
            if (TryFindNumericOU(dnParts, ref index, "ufns", out ufnsOU))
            {
                // Определен уровень УФНС
                level = Level.UFNS;

                // Известны значения для соответствующих нормативных атрибутов
                ufns = ufnsOU;

                // Теперь, возможно, есть имя IFNS
                string ifnsOU;
                // Because the search resumes after ufns, an ifns OU counts only if it sits deeper
                // than ufns in the tree; a missing ifns still returns true with level UFNS.
                if (TryFindNumericOU(dnParts, ref index, "ifns", out ifnsOU))
                {
                    // Определен уровень ИФНС
                    level = Level.IFNS;

                    // Известны значения для соответствующих нормативных атрибутов
                    ifns = ifnsOU;
                }

                return true;
            }

            // An empty distinguished name splits into no parts and ends here.
            return false;
        }

        /// <summary>
        /// Scans from index for the first part of the form ou=&lt;nameStart&gt;&lt;number&gt;,
        /// matching the key and the prefix case-insensitively. The tail is returned as text, so
        /// leading zeros are kept.
        /// </summary>
        private bool TryFindNumericOU(string[] dnParts, ref int index, string nameStart, out string result)
        {
            result = String.Empty;

            for (int i = index; i < dnParts.Length; i++)
            {
                string part = dnParts[i];

                // A part with more than one '=', or with spaces around the key, does not match.
                string[] keyValue = part.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (keyValue.Length == 2 && String.Equals(keyValue[0], "ou", StringComparison.OrdinalIgnoreCase) &&
                    keyValue[1].StartsWith(nameStart, StringComparison.OrdinalIgnoreCase))
                {
                    // Найдено подразделение вида ufnsN или ifnsXY, проверить "хвост"
                    string tail = keyValue[1].Substring(nameStart.Length);

                    // Хвост должен состоять из чисел
                    int number;
                    // A bare prefix such as "ufns" gives an empty tail and fails; so does a tail
                    // too large for Int32.
                    if (Int32.TryParse(tail, out number))
                    {
                        // Обнаружен требуемый OU
                        result = tail;

                        // Moves the caller's index past the match, so the next search looks only
                        // deeper.
                        index = i + 1;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Expands each name or SID into user SIDs, adding groups' members recursively. The HashSet
        /// removes duplicates, and the order of the returned list is not defined.
        /// </summary>
        private IList<string> ResolveToSID(IEnumerable<string> namesOrSids)
        {
            HashSet<string> result = new HashSet<string>();

            // One translator is reused for every item and released once at the end.
            IADsNameTranslate translator = CreateTranslator();

            try
            {
                foreach (string nameOrSid in namesOrSids)
                {
                    // Пропустить группы USERS и AUTENTHICATED USERS, поскольку их нет в домене
                    // Более того, некоторые из них используют локальный SID с другим идентификатором, и конвертация недопустима
                    if (IsSpecialSid(nameOrSid))
                    {
                        // Domainless SIDs are skipped silently; names are never skipped, because
                        // IsSpecialSid only recognises SID strings.
                        continue;
                    }

                    // Set throws for a name it cannot resolve, which aborts the whole call with no
                    // partial result.
                    translator.Set((int)ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_UNKNOWN, nameOrSid);

                    // Получить канонизированный идешник
                    string canonicalIdentity = translator.Get((int)ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_CANONICAL);

                    // Получить домен, где зарегистрирован этот пользователь/группа (выцепить его)
                    string domainName = canonicalIdentity.Split('/')[0];

                    // NT-имя
                    string name = translator.Get((int)ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_NT4);

                    // Идешник
                    SecurityIdentifier sid = (SecurityIdentifier)new NTAccount(name).Translate(typeof(SecurityIdentifier));

                    // The context is bound to the object's own domain, so principals from other
                    // domains are searched where they live.
                    PrincipalContext context = new PrincipalContext(ContextType.Domain, domainName);

                    // Поиск по SID
                    Principal principal = Principal.FindByIdentity(context, IdentityType.Sid, sid.Value);
                    Check.Assert(principal != null, () => new InvalidOperationException("Не найдена группа или пользователь '" + nameOrSid + "'"));

                    if (principal is GroupPrincipal)
                    {
                        // Группа
                        GroupPrincipal groupPrincipal = (GroupPrincipal)principal;

                        // Для каждого пользователя из группы
                        List<UserPrincipal> groupMembers = groupPrincipal.GetMembers(true).As<UserPrincipal>().ToList();
                        foreach (UserPrincipal user in groupMembers)
                        {
                            // Only the members are added, never the group's own SID.
                            result.Add(user.Sid.Value);
                        }
                    }
                    else if (principal is UserPrincipal)
                    {
                        // Пользователь
                        result.Add(sid.Value);
                    }
                    else
                    {
                        // Any other kind of principal, such as a computer account, aborts the
                        // call.
                        throw new InvalidOperationException("Неизвестный тип Principal: " + principal.GetType().FullName);
                    }
                }
            }
            finally
            {
                Marshal.ReleaseComObject(translator);
            }

            return result.ToList();
        }

        /// <summary>
        /// Resolves names and groups as ResolveToSID does, but removes duplicates by object GUID,
        /// then loads each user through the SID lookup with caching on and debug mapping off.
        /// </summary>
        private IList<UserInfo> ResolveToUserInfo(IEnumerable<string> namesOrSids)
        {
            Dictionary<Guid, UserPrincipal> guidToPrincipal = new Dictionary<Guid, UserPrincipal>();

            IADsNameTranslate translator = CreateTranslator();
            try
            {
                foreach (string nameOrSid in namesOrSids)
                {
                    // Пропустить группы USERS и AUTENTHICATED USERS, поскольку их нет в домене
                    // Более того, некоторые из них используют локальный SID с другим идентификатором, и конвертация недопустима
                    if (IsSpecialSid(nameOrSid))
                    {
                        continue;
                    }

                    translator.Set((int)ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_UNKNOWN, nameOrSid);

                    // Получить канонизированный идешник
                    string canonicalIdentity = translator.Get((int)ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_CANONICAL);

                    // Получить домен, где зарегистрирован этот пользователь/группа (выцепить его)
                    string domainName = canonicalIdentity.Split('/')[0];

                    // NT-имя
                    string name = translator.Get((int)ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_NT4);

                    // Идешник
                    SecurityIdentifier sid = (SecurityIdentifier)new NTAccount(name).Translate(typeof(SecurityIdentifier));

                    PrincipalContext context = new PrincipalContext(ContextType.Domain, domainName);

                    // Поиск по SID
                    Principal principal = Principal.FindByIdentity(context, IdentityType.Sid, sid.Value);
                    Check.Assert(principal != null, () => new InvalidOperationException("Не найдена группа или пользователь '" + nameOrSid + "'"));

                    if (principal is GroupPrincipal)
                    {
                        // Группа
                        GroupPrincipal groupPrincipal = (GroupPrincipal)principal;

                        // Для каждого пользователя из группы
                        List<UserPrincipal> groupMembers = groupPrincipal.GetMembers(true).As<UserPrincipal>().ToList();
                        foreach (UserPrincipal user in groupMembers)
                        {
                            // A user reached through several groups, or named directly as well,
                            // keeps a single entry.
                            guidToPrincipal[user.Guid.Value] = user;
                        }
                    }
                    else if (principal is UserPrincipal)
                    {
                        // Пользователь
                        guidToPrincipal[principal.Guid.Value] = (UserPrincipal)principal;
                    }
                    else
                    {
                        throw new InvalidOperationException("Неизвестный тип Principal: " + principal.GetType().FullName);
                    }
                }
            }
            finally
            {
                Marshal.ReleaseComObject(translator);
            }

            {
                List<UserInfo> result = new List<UserInfo>();

                foreach (UserPrincipal principal in guidToPrincipal.Values)
                {
                    // Each user not already cached costs one directory lookup; the order of the
                    // results follows the dictionary.
                    UserInfo user = GetUserInfoBySID(principal.Sid.Value, true, false);
                    result.Add(user);
                }

                return result;
            }
        }

        /// <summary>
        /// Определяет, является ли указанное имя/SID одной из встроенных групп AD без разрешения на конвертацию
        /// </summary>
        /// <param name="nameOrSid">Имя/SID</param>
        /// <returns>Результат проверки</returns>
        private bool IsSpecialSid(string nameOrSid)
        {
            // Returns true only for a valid SID string without an account domain part; names and
            // malformed strings return false.
            bool result = false;

            IntPtr ptrSid;
            // Used only as a parse test: a string that is not a SID fails the conversion.
            bool converted = ConvertStringSidToSid(nameOrSid, out ptrSid);
            if (converted)
            {
                // The converted buffer is not needed, so it is released at once.
                Marshal.FreeHGlobal(ptrSid);

                // Осмотреть SID — бывают различные выдуманные системой SID'ы, в которых не указано имя домена, собственно
                // что и невозможно только для этого случая:
                // NULL SID : S-1-0-0
                // World : S-1-1-0
                // Local : S-1-2-0
                // Creator Owner ID : S-1-3-0
                // Creator Group ID : S-1-3-1
                SecurityIdentifier sid = new SecurityIdentifier(nameOrSid);
                // A SID that has an account domain part passes this check and is resolved
                // normally.
                if (sid.AccountDomainSid == null)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Native SID parser used only by IsSpecialSid; the failure code it records is never read
        /// here.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool ConvertStringSidToSid(string lbBuffer, out IntPtr ptrSid);
    }
}
