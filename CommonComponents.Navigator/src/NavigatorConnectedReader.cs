/*
 * Template reader for the "navigator" host that fetches template text from the remote navigator
 * contract instead of local storage. CreateTextReader takes the publicator factory and a
 * publicator Uri from singleton lifetime policies in the policy container. It moves the requested
 * address onto that Uri's host and scheme, asks the contract for the template, and returns the
 * text in a StringReader. CreateReader wraps that same text reader in an XmlTextReader.
 */
using System;
using System.IO;
using System.Data; 
using System.Xml;
using CommonComponents.Templates;
using CommonComponents.Shared;
namespace CommonComponents.Navigator
{
  internal class NavigatorConnectedReader : TemplateReaderBase
  {
    public NavigatorConnectedReader(string schemaName) : base(schemaName)
    {
    }

    private INavigatorContract ConstructNavigatorContract(INavigatorPublicatorFactory publicatorFactory)
    {
      if (publicatorFactory == null)
      {
        throw new ArgumentNullException("publicatorFactory");
      }

      INavigatorContract contract = (INavigatorContract)publicatorFactory.GetPublicator();

      if (contract == null)
      {
        throw new InvalidOperationException();
      }

      return contract;
    }
    #region ITemplateReader Members

    public override bool CanSupportHost(string hostName)
    {
      // Ordinal, case-sensitive comparison, so "Navigator" is not supported.
      return "navigator" == hostName;
    }

    public override XmlTextReader CreateReader(PolicyContainer policyContainer, TemplateAddress address)
    {
      return new XmlTextReader(CreateTextReader(policyContainer, address));
    }

    public override TextReader CreateTextReader(PolicyContainer policyContainer, TemplateAddress address)
    {
      // Both the factory and the Uri are looked up by type in the singleton policies and must be
      // registered there before a template is read.
      SingletonLifetimePolicy factoryItem = policyContainer.Get<SingletonLifetimePolicy>().Get(typeof(INavigatorPublicatorFactory));
      SingletonLifetimePolicy templatePublicatorItem = policyContainer.Get<SingletonLifetimePolicy>().Get(typeof(Uri));
      INavigatorContract contract = ConstructNavigatorContract(factoryItem.GetValue<INavigatorPublicatorFactory>());
      TemplateAddress publicatorAddress = new TemplateAddress();
      publicatorAddress.Parse(templatePublicatorItem.GetValue<Uri>());

      TemplateAddress internalAddress = new TemplateAddress();
      internalAddress.Parse(address.MakeUri());
      // Only host and scheme are taken from the publicator address; the rest of the parsed request
      // address is kept. The contract is asked for the same template on the publicator's server.
      internalAddress.Host = publicatorAddress.Host;
      internalAddress.Scheme = publicatorAddress.Scheme;

      string template = contract.ReadTemplate(internalAddress.MakeUri());
      return new StringReader(template);
    }
    #endregion
  }
}
