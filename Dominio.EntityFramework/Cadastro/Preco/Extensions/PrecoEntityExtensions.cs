/*
 * Extensions that keep a price's schedule collection in step with an incoming list, and eager-load
 * that collection so there is something to compare against.
 */
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.EntityFramework.Context;

namespace Dominio.EntityFramework.Cadastro.Preco.Extensions
{
    public static class PrecoEntityExtensions
    {
        public static void AtualizarHorarios(this PrecoEntity entity, AppDbContext context, ObservableCollection<PrecoHorarioEntity> horarios)
        {

            // The three sets are built before any changes, matching by Id and forced with ToList,
            // because the loops below change entity.Horarios. For example, existing {A,B} and
            // incoming {B,C} give add C, update B and remove A.
            var horariosParaAdicionar = horarios.Where(w => entity.Horarios.All(h => h.Id != w.Id)).ToList();
            var horariosParaAtualizar = horarios.Where(w => entity.Horarios.Any(h => h.Id == w.Id)).ToList();
            var horariosParaRemover = entity.Horarios.Where(w => horarios.All(h => h.Id != w.Id)).ToList();

            foreach (var horario in horariosParaAdicionar)
            {
                entity.Horarios.Add(horario);
                // The back-reference is set so the relationship points at this price.
                horario.Preco = entity;
            }

            foreach (var horario in horariosParaAtualizar)
            {
                var horarioParaAtualizar = entity.Horarios.First(f => f.Id == horario.Id);
                // The incoming values are copied onto the instance already in the collection, so
                // the tracked instance stays the one in use.
                horarioParaAtualizar.Update(horario);
                horarioParaAtualizar.Preco = entity;
            }

            foreach (var horario in horariosParaRemover)
            {
                var horarioParaRemover = entity.Horarios.First(f => f.Id == horario.Id);
                entity.Horarios.Remove(horarioParaRemover);
                // The row is also removed from the context set. Removing it only from the
                // collection would just break the required link, while this marks the row itself
                // for deletion.
                context.PrecosHorarios.Remove(horarioParaRemover);
            }
        }

        /// <summary>
        /// Eager-loads Horarios with the price, so the collection AtualizarHorarios compares
        /// against comes from the same query.
        /// </summary>
        public static IQueryable<PrecoEntity> IncludeDependencies(this IQueryable<PrecoEntity> queryable)
        {
            return queryable.Include(i => i.Horarios);
        }
    }
}
