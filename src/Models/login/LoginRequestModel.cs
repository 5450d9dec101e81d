/*
 * Login input checked by data annotations: a required username of 4 to 50 characters, a required
 * password of 6 to 50, and a session-token flag.
 */
using System.ComponentModel.DataAnnotations;

namespace wsApi.Models.login
{
    public class LoginRequestModel
    {
        [Required(ErrorMessage = "Campo requerido"), StringLength(50, MinimumLength = 4, ErrorMessage = "La longitud debe ser de 4 caracteres")]
        public string Username { get; set; }
        [Required(ErrorMessage = "Campo requerido"), StringLength(50, MinimumLength = 6, ErrorMessage = "La longitud debe ser de 6 caracteres")]
        public string Password { get; set; }
        public bool isSessionToken { get; set; }
    }
}
