using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using PhotoTestTool2.CustomUI;

namespace PhotoTestTool2.CustomUI
{
    /// <summary>
    /// Puts a custom ISite on a PropertyGrid so that editors can find this service, and records old
    /// values for edits made in the grid so they can be undone.
    /// </summary>
    public class CancellationService : ICancellationService
    {
        /// <summary>
        /// PGSite uygulamasına ve ICancellationService'ğa erişim hizmeti sağlamak için.
        /// </summary>
        private class PGSite : PhotoTestTool2.CustomUI.RuntimeServiceProviderWin, ISite
        {
            public PGSite(System.IServiceProvider anotherService, PropertyGrid propertyGrid)
              : base(anotherService)
            {
                Component = propertyGrid;
                Name = propertyGrid.Name;
                Container = null;
            }

            public PGSite(PropertyGrid propertyGrid)
              : this(null, propertyGrid)
            { }
            
            public IComponent Component { get; private set; }

            public IContainer Container { get; private set; }

            public bool DesignMode { get { return false; } }

            public string Name { get; set; }
        }

        private PropertyGrid propertyGrid;
        private PGSite site;
        private ISite previousSite;

        /// <summary>
        /// All cancellation work is passed to this inner service; this class adds only the grid
        /// wiring.
        /// </summary>
        private ICancellationService innerService = new SimpleCancellationService();

        /// <summary>
        /// Bu bir servis sağlayıcıyı bir ICancellationService ile wrap ediyor
        /// </summary>
        /// <param name="provider">Başvurulacak servis sağlayıcı (Service Provider)</param>
        /// <param name="propertyGrid">Yapay iptal (cancellation) için bir PropertyGrid</param>
        public CancellationService(IServiceProvider provider, PropertyGrid propertyGrid)
        {
            this.propertyGrid = propertyGrid;
            site = new PGSite(provider, propertyGrid);
            // Registers itself so that anything resolving ICancellationService through the grid's
            // site gets this instance.
            site.AddService(typeof(ICancellationService), this);
        }

        /// <summary>
        /// PGite'ı propertyGrid.Site'a yükle böylece bu kendi hizmetini ekleyebilir (self 
        /// service provider).
        /// </summary>
        public void Attach()
        {
            // The previous site is saved so Detach can restore it; calling Attach twice would
            // overwrite it and subscribe twice.
            previousSite = propertyGrid.Site;
            propertyGrid.Site = site;
            propertyGrid.PropertyValueChanged += propertyGrid_PropertyValueChanged;
        }

        /// <summary>
        /// PGSite'ı propertyGrid.Site'dan ayır ve önceki site'ı geri yükle.
        /// </summary>
        public void Detach()
        {
            // Unsubscribes first so that no change is recorded while the site is being swapped
            // back.
            propertyGrid.PropertyValueChanged -= propertyGrid_PropertyValueChanged;
            propertyGrid.Site = previousSite;
            previousSite = null;
        }

        /// <summary>
        /// Ek bir hizmet ekler.
        /// </summary>
        /// <param name="serviceType">Özel servisin tipi</param>
        /// <param name="service">Özel servis</param>
        public void AddService(Type serviceType, object service)
        {
            site.AddService(serviceType, service);
        }

        #region ICancellationService Members
        
        /// <summary>
        /// Özellik için başlangıç değerini sakla
        /// </summary>
        /// <param name="item">Özelliğin kaynağı</param>
        /// <param name="propertyName">Özelliğin ismi</param>
        /// <param name="oldValue">Özellğin başlangıç değeri.</param>
        public void StoreOriginalValue(object item, string propertyName, object oldValue)
        {
            innerService.StoreOriginalValue(item, propertyName, oldValue);
        }

        /// <summary>
        /// Özellik için başlangıç değerini sakla
        /// </summary>
        /// <param name="item">Özelliğin kaynağı</param>
        /// <param name="property">PropertyDescriptor</param>
        /// <param name="oldValue">Özelliğin başlangıç değeri.</param>
        public void StoreOriginalValue(object item, PropertyDescriptor property, object oldValue)
        {
            innerService.StoreOriginalValue(item, property, oldValue);
        }

        /// <summary>
        /// Saklanan başlangıç değerlerini geri yükle.
        /// </summary>
        public void RestoreOriginalValues()
        {
            innerService.RestoreOriginalValues();
        }

        public ICancellationService BeginScope()
        {
            return innerService.BeginScope();
        }

        public void Commit()
        {
            innerService.Commit();
        }

        public bool HasChanges
        {
            get { return innerService.HasChanges; }
        }

        public IEnumerable<object> EnumerateChangedItems()
        {
            return innerService.EnumerateChangedItems();
        }
        #endregion

        /// <summary>
        /// With several objects selected, one edit changes all of them, so the same old value is
        /// stored for each item; this assumes they all shared that value.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            string propertyName = e.ChangedItem.PropertyDescriptor.Name;
            // deposit all selected intance
            foreach (object item in propertyGrid.SelectedObjects)
            {
                StoreOriginalValue(item, propertyName, e.OldValue);
            }
        }
    }
}
