/*
 * Entity base that reports validation errors to WPF bindings. Nothing is cached: HasErrors and
 * GetErrors run the attached validator on every call, and with no validator the entity is valid
 * with no errors. Attaching a validator, and each property change, raise ErrorsChanged so bindings
 * ask again.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using FluentValidation;
using FluentValidation.Results;

namespace Cyriren.Wpf.Entity
{
    /// <summary>
    /// Base das entidades: notifica alterações e valida com o validador anexado (FluentValidation).
    /// Só expõe propriedades sem setter, para o Entity Framework não as mapear como colunas.
    /// </summary>
    public abstract class BaseEntity : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        private IValidator _validator;

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors => !Validar().IsValid;

        public void SetValidator(IValidator validator)
        {
            _validator = validator;
            // A null property name tells bindings that the errors of every property may have
            // changed.
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(null));
        }

        /// <summary>
        /// A null or empty name returns the messages for all properties.
        /// </summary>
        public IEnumerable GetErrors(string propertyName) =>
            Validar().Errors.Where(e => string.IsNullOrEmpty(propertyName) || e.PropertyName == propertyName)
                     .Select(e => e.ErrorMessage).ToList();

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            if (_validator != null) ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }

        private ValidationResult Validar() =>
            _validator?.Validate(new ValidationContext<object>(this)) ?? new ValidationResult();
    }
}
