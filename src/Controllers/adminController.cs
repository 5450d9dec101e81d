using RECON_BL;
using RECON_DAL.Models;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using wsApi.Actions;
using wsApi.Filters;
using wsApi.Models.apiResponse;

namespace wsApi.Controllers
{
	/// <summary>
	/// Every action here throws a plain Exception on bad input instead of building a response
	/// itself, so the failure response for the whole controller comes from the class-level
	/// exception filter. Removing that attribute changes what clients get for every validation
	/// failure.
	/// </summary>
	[ApiExceptionHandlingFilter]
	[apiGetCtrlActFilter]
	[RoutePrefix("api/admin")]
    public class adminController : ApiController
    {
		/// <summary>
		/// Endpoint para obtener lista de salas.
		/// </summary>
		/// <param name="skip">Registros que se omitiran en la consulta</param>
		/// <param name="take">Cantidad de registros a obtener en cada pagina.</param>
		/// <returns>Lista de salas</returns>
		[HttpGet]
		[JWTAuthorizeFilter]
		[Route("rooms/{skip:int?}/{take:int?}/{filter?}")]
		public async Task<rootResponseModel<System.Collections.Generic.List<caRoomResponseModel_RECON_DAL>>> RoomsGetAll(int? skip = null, int? take = null, string filter = null)
        {
			// The optional segments bind in order, so a filter can only be sent after both skip
			// and take. For example, rooms/20/10/abc gives skip 20, take 10, filter "abc", which
			// reads the third page of ten. With no segments, all three reach the business layer as
			// null.
			return new apiResponseAction().make<System.Collections.Generic.List<caRoomResponseModel_RECON_DAL>>(200, null, new rooms_RECON_BL().all(skip,take,filter).ToList(), true);

		}

		/// <summary>
		/// Endpoint para obtener una sala.
		/// </summary>
		/// <param name="id">Identificador de la sala</param>
		/// <returns>Objeto con datos de la sala</returns>
		[HttpGet]
		[JWTAuthorizeFilter]
		[Route("room/{id:int?}")]
		public async Task<rootResponseModel<caRoomResponseModel_RECON_DAL>> RoomsGetSingle(int? id = null)
		{
			// The route marks id as optional, so "api/admin/room" with no id still reaches this
			// action with id null. This check is what turns that request into an error.
			// Non-numeric ids never get here, because the int constraint keeps the route from
			// matching.
			if(!id.HasValue)
				throw new Exception("Parámetros incorrectos");

			// SingleOrDefault yields null when no room has this id, so the response carries null
			// data. It throws if byId returns more than one row.
			return new apiResponseAction().make<caRoomResponseModel_RECON_DAL>(200, null, new rooms_RECON_BL().byId((int)id).SingleOrDefault(), true);
		}

		/// <summary>
		/// Endpoint para insertar una sala.
		/// </summary>
		/// <param name="model">Datos de la sala</param>
		/// <returns>Objeto con datos de la sala insertada</returns>
		[HttpPost]
		[JWTAuthorizeFilter(Roles = "super,admin,catalogs")]
		[Route("room")]
		public async Task<rootResponseModel<caRoomResponseModel_RECON_DAL>> RoomsInsert(caRoomInsertModel_RECON_DAL model)
		{
			//Validar modelo
			System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult> results = new System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult>();
			// ValidationContext rejects a null instance, so a missing or unreadable request body
			// fails here with an ArgumentNullException, before the role-checked insert can run.
			var context = new System.ComponentModel.DataAnnotations.ValidationContext(model);
			// Passing true checks every attribute on every property, not only Required ones.
			// Nested objects are not validated recursively, so their rules must be checked
			// elsewhere.
			var boResult = System.ComponentModel.DataAnnotations.Validator.TryValidateObject(model, context, results, true);

			// Validation must fail before the business layer is called, so that nothing is written
			// for an invalid model.
			if(!boResult)
				throw new Exception("Parámetros incorrectos");

			// The insert only runs on a model that passed validation above. The returned entity is
			// sent back with status 200.
			return new apiResponseAction().make<caRoomResponseModel_RECON_DAL>(200, null, new rooms_RECON_BL().insert(model), true);
		}


		/// <summary>
		/// Endpoint para actualizar una sala.
		/// </summary>
		/// <param name="model">Datos de la sala</param>
		/// <returns>Objeto con datos de la sala actualizada</returns>
		[HttpPatch]
		[JWTAuthorizeFilter(Roles = "super,admin,catalogs")]
		[Route("room")]
		public async Task<rootResponseModel<caRoomResponseModel_RECON_DAL>> RoomsUpdate(caRoomUpdateModel_RECON_DAL model)
		{
			//Validar modelo
			System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult> results = new System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult>();
			// As on insert, a null body fails here, before any update runs.
			var context = new System.ComponentModel.DataAnnotations.ValidationContext(model);
			// The update model is validated with all its property attributes, the same way as the
			// insert model.
			var boResult = System.ComponentModel.DataAnnotations.Validator.TryValidateObject(model, context, results, true);

			if(!boResult)
				throw new Exception("Parámetros incorrectos");

			// The update runs only after validation succeeds. The stored entity as returned by the
			// business layer is sent back.
			return new apiResponseAction().make<caRoomResponseModel_RECON_DAL>(200, null, new rooms_RECON_BL().update(model), true);
		}

		/// <summary>
		/// Endpoint para obtener lista de causales.
		/// </summary>
		/// <param name="skip">Registros que se omitiran en la consulta</param>
		/// <param name="take">Cantidad de registros a obtener en cada pagina.</param>
		/// <returns>Lista de causales</returns>
		[HttpGet]
		[JWTAuthorizeFilter]
		[Route("freedoms/{skip:int?}/{take:int?}/{filter?}")]
		public async Task<rootResponseModel<System.Collections.Generic.List<caFreedomResponseModel_RECON_DAL>>> FreedomsGetAll(int? skip = null, int? take = null, string filter = null)
        {
			// Paging and filter bind the same way as for rooms. Every segment is optional, and a
			// filter needs skip and take before it.
			return new apiResponseAction().make<System.Collections.Generic.List<caFreedomResponseModel_RECON_DAL>>(200, null, new freedoms_RECON_BL().all(skip,take,filter).ToList(), true);
		}

		/// <summary>
		/// Endpoint para obtener una causal.
		/// </summary>
		/// <param name="id">Identificador de la causal</param>
		/// <returns>Objeto con datos de la causal</returns>
		[HttpGet]
		[JWTAuthorizeFilter]
		[Route("freedom/{id:int?}")]
		public async Task<rootResponseModel<caFreedomResponseModel_RECON_DAL>> FreedomsGetSingle(int? id = null)
		{
			// The id is optional in the route, so a request without one is rejected here.
			if(!id.HasValue)
				throw new Exception("Parámetros incorrectos");

			// SingleOrDefault yields null data when no ground matches this id.
			return new apiResponseAction().make<caFreedomResponseModel_RECON_DAL>(200, null, new freedoms_RECON_BL().byId((int)id).SingleOrDefault(), true);
		}

		/// <summary>
		/// Endpoint para insertar una causal.
		/// </summary>
		/// <param name="model">Datos de la causal</param>
		/// <returns>Objeto con datos de la causal insertada</returns>
		[HttpPost]
		[JWTAuthorizeFilter(Roles = "super,admin,catalogs")]
		[Route("freedom")]
		public async Task<rootResponseModel<caFreedomResponseModel_RECON_DAL>> FreedomsInsert(caFreedomInsertModel_RECON_DAL model)
		{
			//Validar modelo
			System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult> results = new System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult>();
			var context = new System.ComponentModel.DataAnnotations.ValidationContext(model);
			// All property attributes are checked. A null body fails when the context is built,
			// one line earlier.
			var boResult = System.ComponentModel.DataAnnotations.Validator.TryValidateObject(model, context, results, true);

			if(!boResult)
				throw new Exception("Parámetros incorrectos");

			// The insert is reached only with a valid model.
			return new apiResponseAction().make<caFreedomResponseModel_RECON_DAL>(200, null, new freedoms_RECON_BL().insert(model), true);
		}


		/// <summary>
		/// Endpoint para actualizar una causal.
		/// </summary>
		/// <param name="model">Datos de la causal</param>
		/// <returns>Objeto con datos de la causal actualizada</returns>
		[HttpPatch]
		[JWTAuthorizeFilter(Roles = "super,admin,catalogs")]
		[Route("freedom")]
		public async Task<rootResponseModel<caFreedomResponseModel_RECON_DAL>> FreedomsUpdate(caFreedomUpdateModel_RECON_DAL model)
		{
			//Validar modelo
			System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult> results = new System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult>();
			var context = new System.ComponentModel.DataAnnotations.ValidationContext(model);
			// The update model is validated with all its property attributes before the business
			// layer sees it.
			var boResult = System.ComponentModel.DataAnnotations.Validator.TryValidateObject(model, context, results, true);

			if(!boResult)
				throw new Exception("Parámetros incorrectos");

			// The update is reached only with a valid model.
			return new apiResponseAction().make<caFreedomResponseModel_RECON_DAL>(200, null, new freedoms_RECON_BL().update(model), true);
		}

		/// <summary>
		/// Endpoint para obtener lista de juzgados.
		/// </summary>
		/// <param name="skip">Registros que se omitiran en la consulta</param>
		/// <param name="take">Cantidad de registros a obtener en cada pagina.</param>
		/// <returns>Lista de juzgados</returns>
		[HttpGet]
		[JWTAuthorizeFilter]
		[Route("courts/{skip:int?}/{take:int?}/{filter?}")]
		public async Task<rootResponseModel<System.Collections.Generic.List<caCourtResponseModel_RECON_DAL>>> CourtsGetAll(int? skip = null, int? take = null, string filter = null)
        {
			// Paging and filter bind the same way as for rooms.
			return new apiResponseAction().make<System.Collections.Generic.List<caCourtResponseModel_RECON_DAL>>(200, null, new courts_RECON_BL().all(skip,take,filter).ToList(), true);
		}

		/// <summary>
		/// Endpoint para obtener un juzgado.
		/// </summary>
		/// <param name="id">Identificador del juzgado</param>
		/// <returns>Objeto con datos del juzgado</returns>
		[HttpGet]
		[JWTAuthorizeFilter]
		[Route("court/{id:int?}")]
		public async Task<rootResponseModel<caCourtResponseModel_RECON_DAL>> CourtsGetSingle(int? id = null)
		{
			// A request without an id reaches this action because the id segment is optional, so
			// it is rejected here.
			if(!id.HasValue)
				throw new Exception("Parámetros incorrectos");

			// SingleOrDefault yields null data when no court matches this id.
			return new apiResponseAction().make<caCourtResponseModel_RECON_DAL>(200, null, new courts_RECON_BL().byId((int)id).SingleOrDefault(), true);
		}

		/// <summary>
		/// Endpoint para insertar un juzgado.
		/// </summary>
		/// <param name="model">Datos del juzgado</param>
		/// <returns>Objeto con datos del juzgado insertado</returns>
		[HttpPost]
		[JWTAuthorizeFilter(Roles = "super,admin,catalogs")]
		[Route("court")]
		public async Task<rootResponseModel<caCourtResponseModel_RECON_DAL>> CourtsInsert(caCourtInsertModel_RECON_DAL model)
		{
			//Validar modelo
			System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult> results = new System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult>();
			var context = new System.ComponentModel.DataAnnotations.ValidationContext(model);
			// All property attributes are checked. A null body fails when the context is built.
			var boResult = System.ComponentModel.DataAnnotations.Validator.TryValidateObject(model, context, results, true);

			if(!boResult)
				throw new Exception("Parámetros incorrectos");

			// The insert is reached only with a valid model.
			return new apiResponseAction().make<caCourtResponseModel_RECON_DAL>(200, null, new courts_RECON_BL().insert(model), true);
		}


		/// <summary>
		/// Endpoint para actualizar un juzgado.
		/// </summary>
		/// <param name="model">Datos del juzgado</param>
		/// <returns>Objeto con datos del juzgado actualizado</returns>
		[HttpPatch]
		[JWTAuthorizeFilter(Roles = "super,admin,catalogs")]
		[Route("court")]
		public async Task<rootResponseModel<caCourtResponseModel_RECON_DAL>> CourtsUpdate(caCourtUpdateModel_RECON_DAL model)
		{
			//Validar modelo
			System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult> results = new System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult>();
			var context = new System.ComponentModel.DataAnnotations.ValidationContext(model);
			// The update model is validated with all its property attributes.
			var boResult = System.ComponentModel.DataAnnotations.Validator.TryValidateObject(model, context, results, true);

			if(!boResult)
				throw new Exception("Parámetros incorrectos");

			// The update is reached only with a valid model.
			return new apiResponseAction().make<caCourtResponseModel_RECON_DAL>(200, null, new courts_RECON_BL().update(model), true);
		}

		/// <summary>
		/// Endpoint para obtener lista de roles de usuario.
		/// </summary>
		/// <param name="skip">Registros que se omitiran en la consulta</param>
		/// <param name="take">Cantidad de registros a obtener en cada pagina.</param>
		/// <returns>Lista de roles de usuario</returns>
		[HttpGet]
		[JWTAuthorizeFilter]
		[Route("roles/{skip:int?}/{take:int?}/{filter?}")]
		public async Task<rootResponseModel<System.Collections.Generic.List<caRolResponseModel_RECON_DAL>>> RolesGetAll(int? skip = null, int? take = null, string filter = null)
        {
			// Roles are read-only here. This controller has no insert or update action for them,
			// and any valid token may list them.
			return new apiResponseAction().make<System.Collections.Generic.List<caRolResponseModel_RECON_DAL>>(200, null, new roles_RECON_BL().all(skip,take,filter).ToList(), true);
		}

		/// <summary>
		/// Endpoint para obtener un rol de usuario.
		/// </summary>
		/// <param name="id">Identificador del rol</param>
		/// <returns>Objeto con datos del rol</returns>
		[HttpGet]
		[JWTAuthorizeFilter]
		[Route("rol/{id:int?}")]
		public async Task<rootResponseModel<caRolResponseModel_RECON_DAL>> RolesGetSingle(int? id = null)
		{
			// A missing id is rejected here, because the route accepts rol/ without one.
			if(!id.HasValue)
				throw new Exception("Parámetros incorrectos");

			// SingleOrDefault yields null data when no role matches this id.
			return new apiResponseAction().make<caRolResponseModel_RECON_DAL>(200, null, new roles_RECON_BL().byId((int)id).SingleOrDefault(), true);
		}

		/// <summary>
		/// Endpoint para obtener lista de delitos.
		/// </summary>
		/// <param name="skip">Registros que se omitiran en la consulta</param>
		/// <param name="take">Cantidad de registros a obtener en cada pagina.</param>
		/// <returns>Lista de delitos</returns>
		[HttpGet]
		[JWTAuthorizeFilter]
		[Route("crimes/{skip:int?}/{take:int?}/{filter?}")]
		public async Task<rootResponseModel<caCrimeResponseModel_RECON_DAL>> CrimesGetAll(int? skip = null, int? take = null, string filter = null)
        {
			// The business-layer result is passed to make as it is, with no ToList or
			// SingleOrDefault step.
			return new apiResponseAction().make<caCrimeResponseModel_RECON_DAL>(200, null, new crimes_RECON_BL().all(skip,take,filter), true);
		}

		/// <summary>
		/// Endpoint para obtener un delito.
		/// </summary>
		/// <param name="id">Identificador del delito</param>
		/// <returns>Objeto con datos del delito</returns>
		[HttpGet]
		[JWTAuthorizeFilter]
		[Route("crime/{id:int?}")]
		public async Task<rootResponseModel<caCrimeResponseModel_RECON_DAL>> CrimesGetSingle(int? id = null)
		{
			// A missing id is rejected here, because the route accepts crime/ without one.
			if(!id.HasValue)
				throw new Exception("Parámetros incorrectos");

			// The byId result is passed to make directly, with no SingleOrDefault step.
			return new apiResponseAction().make<caCrimeResponseModel_RECON_DAL>(200, null, new crimes_RECON_BL().byId((int)id), true);
		}

		/// <summary>
		/// Endpoint para insertar un delito.
		/// </summary>
		/// <param name="model">Datos del delito</param>
		/// <returns>Objeto con datos del delito insertado</returns>
		[HttpPost]
		[JWTAuthorizeFilter(Roles = "super,admin,catalogs")]
		[Route("crime")]
		public async Task<rootResponseModel<caCrimeDataResponseModel_RECON_DAL>> CrimesInsert(caCrimeInsertModel_RECON_DAL model)
		{
			//Validar modelo
			System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult> results = new System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult>();
			var context = new System.ComponentModel.DataAnnotations.ValidationContext(model);
			// All property attributes are checked. A null body fails when the context is built.
			var boResult = System.ComponentModel.DataAnnotations.Validator.TryValidateObject(model, context, results, true);

			if(!boResult)
				throw new Exception("Parámetros incorrectos");

			// The insert responds with the crime data model, a different type from the one the
			// read endpoints return.
			return new apiResponseAction().make<caCrimeDataResponseModel_RECON_DAL>(200, null, new crimes_RECON_BL().insert(model), true);
		}


		/// <summary>
		/// Endpoint para actualizar un delito.
		/// </summary>
		/// <param name="model">Datos del delito</param>
		/// <returns>Objeto con datos del delito actualizado</returns>
		[HttpPatch]
		[JWTAuthorizeFilter(Roles = "super,admin,catalogs")]
		[Route("crime")]
		public async Task<rootResponseModel<caCrimeDataResponseModel_RECON_DAL>> CrimesUpdate(caCrimeUpdateModel_RECON_DAL model)
		{
			//Validar modelo
			System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult> results = new System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult>();
			var context = new System.ComponentModel.DataAnnotations.ValidationContext(model);
			// The update model is validated with all its property attributes.
			var boResult = System.ComponentModel.DataAnnotations.Validator.TryValidateObject(model, context, results, true);

			if(!boResult)
				throw new Exception("Parámetros incorrectos");

			// The update responds with the crime data model, like the insert.
			return new apiResponseAction().make<caCrimeDataResponseModel_RECON_DAL>(200, null, new crimes_RECON_BL().update(model), true);
		}

		/// <summary>
		/// Endpoint para obtener lista de usuarios.
		/// </summary>
		/// <param name="skip">Registros que se omitiran en la consulta</param>
		/// <param name="take">Cantidad de registros a obtener en cada pagina.</param>
		/// <returns>Lista de usuarios</returns>
		[HttpGet]
		[JWTAuthorizeFilter]
		[Route("users/{skip:int?}/{take:int?}/{filter?}")]
		public async Task<rootResponseModel<System.Collections.Generic.List<caUserResponseModel_RECON_DAL>>> UsersGetAll(int? skip = null, int? take = null, string filter = null)
        {
			// Paging and filter bind the same way as for rooms.
			return new apiResponseAction().make<System.Collections.Generic.List<caUserResponseModel_RECON_DAL>>(200, null, new users_RECON_BL().all(skip,take,filter).ToList(), true);
		}

		/// <summary>
		/// Endpoint para obtener un usuario.
		/// </summary>
		/// <param name="id">Identificador del usuario</param>
		/// <returns>Objeto con datos del usuario</returns>
		[HttpGet]
		[JWTAuthorizeFilter]
		[Route("user/{id:int?}")]
		public async Task<rootResponseModel<caUserResponseModel_RECON_DAL>> UsersGetSingle(int? id = null)
		{
			// A missing id is rejected here, because the route accepts user/ without one.
			if(!id.HasValue)
				throw new Exception("Parámetros incorrectos");

			// The byId result is passed to make directly, with no SingleOrDefault step.
			return new apiResponseAction().make<caUserResponseModel_RECON_DAL>(200, null, new users_RECON_BL().byId((int)id), true);
		}

		/// <summary>
		/// Endpoint para insertar un usuario.
		/// </summary>
		/// <param name="model">Datos del usuario</param>
		/// <returns>Objeto con datos del usuario insertado</returns>
		[HttpPost]
		[JWTAuthorizeFilter(Roles = "super,admin,catalogs")]
		[Route("user")]
		public async Task<rootResponseModel<caUserResponseModel_RECON_DAL>> UsersInsert(caUserInsertModel_RECON_DAL model)
		{
			//Validar modelo
			System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult> results = new System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult>();
			var context = new System.ComponentModel.DataAnnotations.ValidationContext(model);
			// All property attributes are checked. A null body fails when the context is built.
			var boResult = System.ComponentModel.DataAnnotations.Validator.TryValidateObject(model, context, results, true);

			if(!boResult)
				throw new Exception("Parámetros incorrectos");

			// Creating users needs one of the super, admin or catalogs roles, the same roles as
			// every other catalogue write.
			return new apiResponseAction().make<caUserResponseModel_RECON_DAL>(200, null, new users_RECON_BL().insert(model), true);
		}


		/// <summary>
		/// Endpoint para actualizar un usuario.
		/// </summary>
		/// <param name="model">Datos del usuario</param>
		/// <returns>Objeto con datos del usuario actualizado</returns>
		[HttpPatch]
		[JWTAuthorizeFilter(Roles = "super,admin,catalogs")]
		[Route("user")]
		public async Task<rootResponseModel<caUserResponseModel_RECON_DAL>> UsersUpdate(caUserUpdateModel_RECON_DAL model)
		{
			//Validar modelo
			System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult> results = new System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult>();
			var context = new System.ComponentModel.DataAnnotations.ValidationContext(model);
			// The update model is validated with all its property attributes.
			var boResult = System.ComponentModel.DataAnnotations.Validator.TryValidateObject(model, context, results, true);

			if(!boResult)
				throw new Exception("Parámetros incorrectos");

			// The update is reached only with a valid model.
			return new apiResponseAction().make<caUserResponseModel_RECON_DAL>(200, null, new users_RECON_BL().update(model), true);
		}

		/// <summary>
		/// Endpoint para obtener lista de personas.
		/// </summary>
		/// <param name="skip">Registros que se omitiran en la consulta</param>
		/// <param name="take">Cantidad de registros a obtener en cada pagina.</param>
		/// <returns>Lista de personas</returns>
		[HttpGet]
		[JWTAuthorizeFilter]
		[Route("persons/{skip:int?}/{take:int?}/{filter?}")]
		public async Task<rootResponseModel<System.Collections.Generic.List<caPersonResponseModel_RECON_DAL>>> PersonsGetAll(int? skip = null, int? take = null, string filter = null)
        {
			// Paging and filter bind the same way as for rooms.
			return new apiResponseAction().make<System.Collections.Generic.List<caPersonResponseModel_RECON_DAL>>(200, null, new persons_RECON_BL().all(skip,take,filter).ToList(), true);
		}

		/// <summary>
		/// Endpoint para obtener un persona.
		/// </summary>
		/// <param name="id">Identificador del persona</param>
		/// <returns>Objeto con datos del persona</returns>
		[HttpGet]
		[JWTAuthorizeFilter]
		[Route("person/{id:int?}")]
		public async Task<rootResponseModel<caPersonResponseModel_RECON_DAL>> PersonsGetSingle(int? id = null)
		{
			// A missing id is rejected here, because the route accepts person/ without one.
			if(!id.HasValue)
				throw new Exception("Parámetros incorrectos");

			// SingleOrDefault yields null data when no person matches this id.
			return new apiResponseAction().make<caPersonResponseModel_RECON_DAL>(200, null, new persons_RECON_BL().byId((int)id).SingleOrDefault(), true);
		}

		/// <summary>
		/// Endpoint para insertar un persona.
		/// </summary>
		/// <param name="model">Datos del persona</param>
		/// <returns>Objeto con datos del persona insertado</returns>
		[HttpPost]
		[JWTAuthorizeFilter(Roles = "super,admin,catalogs")]
		[Route("person")]
		public async Task<rootResponseModel<caPersonResponseModel_RECON_DAL>> PersonsInsert(caPersonInsertModel_RECON_DAL model)
		{
			//Validar modelo
			System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult> results = new System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult>();
			var context = new System.ComponentModel.DataAnnotations.ValidationContext(model);
			// All property attributes are checked. A null body fails when the context is built.
			var boResult = System.ComponentModel.DataAnnotations.Validator.TryValidateObject(model, context, results, true);

			if(!boResult)
				throw new Exception("Parámetros incorrectos");

			// The insert is reached only with a valid model.
			return new apiResponseAction().make<caPersonResponseModel_RECON_DAL>(200, null, new persons_RECON_BL().insert(model), true);
		}


		/// <summary>
		/// Endpoint para actualizar un persona.
		/// </summary>
		/// <param name="model">Datos del persona</param>
		/// <returns>Objeto con datos del persona actualizado</returns>
		[HttpPatch]
		[JWTAuthorizeFilter(Roles = "super,admin,catalogs")]
		[Route("person")]
		public async Task<rootResponseModel<caPersonResponseModel_RECON_DAL>> PersonsUpdate(caPersonUpdateModel_RECON_DAL model)
		{
			//Validar modelo
			System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult> results = new System.Collections.Generic.List<System.ComponentModel.DataAnnotations.ValidationResult>();
			var context = new System.ComponentModel.DataAnnotations.ValidationContext(model);
			// The update model is validated with all its property attributes.
			var boResult = System.ComponentModel.DataAnnotations.Validator.TryValidateObject(model, context, results, true);

			if(!boResult)
				throw new Exception("Parámetros incorrectos");

			// The update is reached only with a valid model.
			return new apiResponseAction().make<caPersonResponseModel_RECON_DAL>(200, null, new persons_RECON_BL().update(model), true);
		}
	}
}
