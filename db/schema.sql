-- Schema and seed rows of the service's database (PostgreSQL). start.sh loads it into a new database.

-- Passwords are stored as the SHA-256 of a per-user salt followed by the password, in hex.
CREATE FUNCTION passwordHash(salt text, password text) RETURNS text AS $$
    SELECT encode(sha256(convert_to(salt || password, 'UTF8')), 'hex')
$$ LANGUAGE sql IMMUTABLE;

CREATE TABLE caRol (
    id serial PRIMARY KEY,
    name varchar(50) NOT NULL UNIQUE
);
-- consulta has no write rights on the admin catalogues.
INSERT INTO caRol (name) VALUES ('super'), ('admin'), ('catalogs'), ('consulta');

CREATE TABLE caUser (
    id serial PRIMARY KEY,
    name varchar(150) NOT NULL,
    username varchar(50) NOT NULL UNIQUE,
    idRol int NOT NULL REFERENCES caRol (id),
    salt text NOT NULL,
    password text NOT NULL
);
-- The user to log in with on a local run: admin / admin123 (README).
INSERT INTO caUser (name, username, idRol, salt, password)
SELECT 'Administrador', 'admin', id, s.salt, passwordHash(s.salt, 'admin123')
FROM caRol, (SELECT md5(random()::text) AS salt) s WHERE caRol.name = 'super';

CREATE TABLE caRoom (id serial PRIMARY KEY, name varchar(150) NOT NULL);
CREATE TABLE caFreedom (id serial PRIMARY KEY, name varchar(150) NOT NULL);
CREATE TABLE caCourt (id serial PRIMARY KEY, name varchar(150) NOT NULL);
CREATE TABLE caCrime (id serial PRIMARY KEY, name varchar(150) NOT NULL);
CREATE TABLE caPerson (
    id serial PRIMARY KEY,
    name varchar(150) NOT NULL,
    firstSurname varchar(100) NOT NULL,
    secondSurname varchar(100)
);

CREATE TABLE caExpedientStatus (id serial PRIMARY KEY, name varchar(100) NOT NULL);
INSERT INTO caExpedientStatus (name) VALUES ('En trámite'), ('Concluido'), ('Archivado');
CREATE TABLE caExpedientJudgement (id serial PRIMARY KEY, name varchar(100) NOT NULL);
INSERT INTO caExpedientJudgement (name) VALUES ('Condenatoria'), ('Absolutoria');
CREATE TABLE caExpedientQuality (id serial PRIMARY KEY, name varchar(100) NOT NULL);
INSERT INTO caExpedientQuality (name) VALUES ('Sentenciado'), ('Ministerio Público'), ('Víctima u ofendido');
CREATE TABLE caExpedientJurisdiction (id serial PRIMARY KEY, name varchar(100) NOT NULL);
INSERT INTO caExpedientJurisdiction (name) VALUES ('Fuero común'), ('Fuero federal');
CREATE TABLE caExpedientConfModRev (id serial PRIMARY KEY, name varchar(100) NOT NULL);
INSERT INTO caExpedientConfModRev (name) VALUES ('Confirma'), ('Modifica'), ('Revoca');
CREATE TABLE caExpedientResolution (id serial PRIMARY KEY, name varchar(100) NOT NULL);
INSERT INTO caExpedientResolution (name) VALUES ('Fundado'), ('Infundado'), ('Improcedente');
CREATE TABLE caExpedientGender (id serial PRIMARY KEY, name varchar(100) NOT NULL);
INSERT INTO caExpedientGender (name) VALUES ('Femenino'), ('Masculino');

-- One row per response (Libs/log.cs).
CREATE TABLE tblLog (
    id serial PRIMARY KEY,
    uId uuid NOT NULL,
    fIns timestamp NOT NULL,
    controller text,
    action text,
    url text,
    requestType text,
    parametersGET text,
    parametersPOST text,
    idUser int,
    bearerToken text,
    statusCode int NOT NULL,
    message text,
    exception text,
    response text
);
